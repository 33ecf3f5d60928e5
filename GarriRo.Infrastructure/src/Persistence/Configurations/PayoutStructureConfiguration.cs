/*
 * Maps PayoutStructure to its table for Entity Framework Core and seeds three structures. Mode is
 * stored as the enum member's name in text. The Values list is kept in a single JSON text column
 * through the two private helpers: SerializeList runs when an entity is written and
 * DeserializeList when a row is read.
 */
using System.Text.Json;
using App.Text;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Infrastructure.Persistence.Configurations;

/// <summary>
/// Configuration Entity Framework pour l'entite PayoutStructure.
/// Structures de paiement pour les tournois.
/// </summary>
public class PayoutStructureConfiguration : IEntityTypeConfiguration<PayoutStructure>
{
    /// <summary>
    /// Configure la table et les proprietes de PayoutStructure.
    /// </summary>
    public void Configure(EntityTypeBuilder<PayoutStructure> builder)
    {
        builder.ToTable("PayoutStructures");
        builder.HasKey(ps => ps.Id);

        builder.Property(ps => ps.Name)
            .IsRequired();

        builder.Property(ps => ps.Description)
            .IsRequired()
            .HasDefaultValue(string.Empty);

        // Because the enum name is stored as text, renaming a PayoutMode member leaves existing
        // rows unreadable; inserts without a value get Percentage.
        builder.Property(ps => ps.Mode)
            .HasConversion<string>()
            .IsRequired()
            .HasDefaultValue(PayoutMode.Percentage);

        builder.Property(ps => ps.PaidPlaces)
            .IsRequired();

        // The list becomes a JSON array, so {40, 25, 15} is stored as "[40,25,15]".
        builder.Property(ps => ps.Values)
            .HasConversion(
                v => SerializeList(v),
                v => DeserializeList(v)
            )
            .HasColumnType(StringTable.CN());

        builder.Property(ps => ps.CreatedAt)
            .IsRequired();

        builder.Property(ps => ps.UpdatedAt)
            .IsRequired();

        // In each seed, the Values count equals PaidPlaces. The percentage seeds sum to 100
        // (30+20+14+10+8+6+4+3+3+2, and 40+25+15+12+8). Editing these entries changes the seed
        // data that migrations apply.
        builder.HasData(
            new PayoutStructure
            {
                Id = 1,
                Name = StringTable.Cn(),
                Description = StringTable.CO(),
                Mode = PayoutMode.Percentage,
                PaidPlaces = 10,
                Values = new List<decimal> { 30, 20, 14, 10, 8, 6, 4, 3, 3, 2 },
                CreatedAt = new DateTime(2026, 4, 7),
                UpdatedAt = new DateTime(2026, 4, 7)
            },
            new PayoutStructure
            {
                Id = 2,
                Name = StringTable.Co(),
                Description = StringTable.CP(),
                Mode = PayoutMode.Percentage,
                PaidPlaces = 5,
                Values = new List<decimal> { 40, 25, 15, 12, 8 },
                CreatedAt = new DateTime(2026, 4, 7),
                UpdatedAt = new DateTime(2026, 4, 7)
            },
            new PayoutStructure
            {
                Id = 3,
                Name = StringTable.Cp(),
                Description = StringTable.CQ(),
                Mode = PayoutMode.Fixed,
                PaidPlaces = 8,
                Values = new List<decimal> { 1800, 1500, 1200, 1000, 900, 800, 700, 600 },
                CreatedAt = new DateTime(2026, 4, 7),
                UpdatedAt = new DateTime(2026, 4, 7)
            }
        );
    }

    private static string SerializeList(List<decimal> values)
    {
        return JsonSerializer.Serialize(values);
    }

    private static List<decimal> DeserializeList(string json)
    {
        // A stored "null" deserializes to null, which the fallback turns into an empty list;
        // malformed JSON throws JsonException.
        return JsonSerializer.Deserialize<List<decimal>>(json) ?? new List<decimal>();
    }
}
