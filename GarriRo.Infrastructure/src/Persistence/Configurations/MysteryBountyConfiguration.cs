using App.Text;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Configurations;

/// <summary>
/// Configuration Entity Framework pour l'entité MysteryBounty.
/// Primes mystères de tournoi.
/// </summary>
public class MysteryBountyConfiguration : IEntityTypeConfiguration<MysteryBounty>
{
    /// <summary>
    /// Configure la table et les propriétés de MysteryBounty.
    /// </summary>
    public void Configure(EntityTypeBuilder<MysteryBounty> builder)
    {
        builder.ToTable("MysteryBounties");
        builder.HasKey(b => b.Id);

        // Deleting a tournament also deletes its mystery bounties, so no bounty is left pointing
        // at a missing tournament.
        builder.HasOne(b => b.Tournament)
            .WithMany()
            .HasForeignKey(b => b.TournamentId)
            .OnDelete(DeleteBehavior.Cascade);

        builder.Property(b => b.Amount)
            .HasColumnType(StringTable.Ci())
            .IsRequired();

        // IsDrawn is never stored, so it must be derivable from persisted fields each time an
        // entity is loaded.
        builder.Ignore(b => b.IsDrawn);

        // The composite index matches lookups of one tournament's bounties by Position.
        builder.HasIndex(b => new { b.TournamentId, b.Position });
    }
}
