using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Configurations;

public class PlayerBlacklistHistoryConfiguration : IEntityTypeConfiguration<PlayerBlacklistHistory>
{
    public void Configure(EntityTypeBuilder<PlayerBlacklistHistory> b)
    {
        b.ToTable("PlayerBlacklistHistories");
        b.HasKey(h => h.Id);
        // The Player relationship (cascade on player delete) is configured from the player side in
        // PlayerConfiguration, through Player.BlacklistHistory.
    }
}
