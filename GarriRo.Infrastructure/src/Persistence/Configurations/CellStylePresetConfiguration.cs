/*
 * Maps the cell style preset entity to its own table for Entity Framework Core, capping text
 * lengths, storing both alignment enums as their names, and letting the database supply colour and
 * emphasis defaults.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Configurations;

public class CellStylePresetConfiguration : IEntityTypeConfiguration<CellStylePreset>
{
    public void Configure(EntityTypeBuilder<CellStylePreset> b)
    {
        b.ToTable("CellStylePresets");
        b.HasKey(c => c.Id);
        b.Property(c => c.Name).IsRequired().HasMaxLength(80);
        b.Property(c => c.FontFamily).HasMaxLength(80);
        // When ForegroundHex is null on insert, EF Core leaves the column out and the database
        // stores the #000000 default.
        b.Property(c => c.ForegroundHex).HasMaxLength(10).HasDefaultValue("#000000");
        b.Property(c => c.LabelForegroundHex).HasMaxLength(10);
        b.Property(c => c.BorderColorHex).HasMaxLength(10);
        b.Property(c => c.Alignment).HasConversion<string>().HasMaxLength(10);
        b.Property(c => c.VerticalAlign).HasConversion<string>().HasMaxLength(10);
        b.Property(c => c.Bold).HasDefaultValue(false);
        b.Property(c => c.Italic).HasDefaultValue(false);
        b.HasIndex(c => c.Name).IsUnique();
    }
}
