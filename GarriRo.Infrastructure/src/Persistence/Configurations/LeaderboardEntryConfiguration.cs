/*
 * Maps leaderboard entries to their table for Entity Framework Core, storing Period as text and
 * Points in the shared decimal type.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Configurations;

public class LeaderboardEntryConfiguration : IEntityTypeConfiguration<LeaderboardEntry>
{
    public void Configure(EntityTypeBuilder<LeaderboardEntry> b)
    {
        b.ToTable("LeaderboardEntries");
        b.HasKey(e => e.Id);
        b.Property(e => e.Period).HasConversion<string>().HasMaxLength(20);
        b.Property(e => e.Points).HasColumnType(ConfigConstants.DecimalType);
        b.HasOne(e => e.Player).WithMany().HasForeignKey(e => e.PlayerId).OnDelete(DeleteBehavior.Cascade);
        // Non-unique index on period then rank, suited to reading one period's standings in rank
        // order.
        b.HasIndex(e => new { e.Period, e.Rank });
        b.HasIndex(e => e.PlayerId);
    }
}
