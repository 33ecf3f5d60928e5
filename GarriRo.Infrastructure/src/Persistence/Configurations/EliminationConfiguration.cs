/*
 * Maps eliminations to the Eliminations table for Entity Framework Core, storing Reason as text
 * and both award amounts with the shared decimal column type, and indexing each foreign key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Configurations;

public class EliminationConfiguration : IEntityTypeConfiguration<Elimination>
{
    public void Configure(EntityTypeBuilder<Elimination> b)
    {
        b.ToTable("Eliminations");
        b.HasKey(e => e.Id);
        b.Property(e => e.Reason).HasConversion<string>().HasMaxLength(20);
        b.Property(e => e.BountyAwarded).HasColumnType(ConfigConstants.DecimalType);
        b.Property(e => e.CashAwarded).HasColumnType(ConfigConstants.DecimalType);
        b.Property(e => e.Timestamp).IsRequired();
        // Deleting a tournament cascades to its eliminations, but the two Restrict player links
        // below block deleting a player still named on any elimination.
        b.HasOne(e => e.Tournament).WithMany().HasForeignKey(e => e.TournamentId).OnDelete(DeleteBehavior.Cascade);
        b.HasOne(e => e.EliminatedPlayer).WithMany().HasForeignKey(e => e.EliminatedPlayerId).OnDelete(DeleteBehavior.Restrict);
        b.HasOne(e => e.EliminatorPlayer).WithMany().HasForeignKey(e => e.EliminatorPlayerId).OnDelete(DeleteBehavior.Restrict);
        b.HasIndex(e => e.TournamentId);
        b.HasIndex(e => e.EliminatedPlayerId);
        b.HasIndex(e => e.EliminatorPlayerId);
    }
}
