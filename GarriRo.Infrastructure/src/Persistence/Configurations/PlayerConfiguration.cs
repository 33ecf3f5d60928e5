using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Configurations;

public class PlayerConfiguration : IEntityTypeConfiguration<Player>
{
    public void Configure(EntityTypeBuilder<Player> b)
    {
        b.ToTable("Players");
        b.HasKey(p => p.Id);
        // Both names are never null (PlayerRepository reads their Length inside queries), but
        // either may be empty: a player can be known by a nickname alone.
        b.Property(p => p.FirstName).IsRequired();
        b.Property(p => p.LastName).IsRequired();
        // Stored by member name, so renaming a member breaks rows already saved.
        b.Property(p => p.MembershipType).HasConversion<string>();
        b.Property(p => p.Status).HasConversion<string>();
        // FullName and DisplayName are computed from the name fields and are never stored.
        b.Ignore(p => p.FullName);
        b.Ignore(p => p.DisplayName);
        // Deleting a player deletes their blacklist history with them. This is the only place the
        // relationship is configured.
        b.HasMany(p => p.BlacklistHistory)
            .WithOne(h => h.Player)
            .HasForeignKey(h => h.PlayerId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
