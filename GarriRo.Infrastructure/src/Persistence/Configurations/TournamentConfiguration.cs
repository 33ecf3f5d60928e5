/*
 * Maps the Tournament entity onto the Tournaments table for EF Core, setting which columns are
 * required, which carry database defaults, how enums are stored as text, and how a tournament
 * links to its players, a clock layout and a parent tournament.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Infrastructure.Persistence.Configurations;

public class TournamentConfiguration : IEntityTypeConfiguration<Tournament>
{
    public void Configure(EntityTypeBuilder<Tournament> builder)
    {
        builder.ToTable("Tournaments");
        builder.HasKey(e => e.Id);
        builder.Property(e => e.Name).IsRequired();
        builder.Property(e => e.Season).IsRequired();
        // When a database default exists, EF Core leaves a property out of the insert if it holds
        // its CLR default, so an EditionNumber of 0 is stored as 1; the other defaulted columns
        // behave the same way.
        builder.Property(e => e.EditionNumber).IsRequired().HasDefaultValue(1);
        builder.Property(e => e.StartDateTime).IsRequired();
        // Stored as the enum member name rather than its number, so renaming a TournamentStatus
        // member breaks existing rows; the database default is Created.
        builder.Property(e => e.Status).HasConversion<string>().IsRequired().HasDefaultValue(TournamentStatus.Created);
        builder.Property(e => e.Format).HasConversion<string>().IsRequired();
        builder.Property(e => e.MaxPlayers).IsRequired();
        builder.Property(e => e.PlayersPerTable).IsRequired().HasDefaultValue(6);
        builder.Property(e => e.StartingStack).IsRequired();
        builder.Property(e => e.BuyInType).HasConversion<string>().IsRequired();
        builder.Property(e => e.BuyInAmount).IsRequired().HasDefaultValue(0);
        builder.Property(e => e.BuyInFees).IsRequired().HasDefaultValue(0);
        // The default is the member name as text, for example "None", so this column holds names
        // like the enum-converted columns above.
        builder.Property(e => e.RakeType).IsRequired().HasDefaultValue(nameof(RakeType.None));
        builder.Property(e => e.RakeValue).IsRequired().HasDefaultValue(0);
        builder.Property(e => e.BountySharePercent).IsRequired().HasDefaultValue(50m);
        builder.Property(e => e.FixedBountyAmount).IsRequired().HasDefaultValue(0m);
        builder.Property(e => e.PaidPlacesType).IsRequired().HasDefaultValue(nameof(PaidPlacesType.Auto));
        builder.Property(e => e.PaidPlacesValue).IsRequired().HasDefaultValue(10);
        builder.Property(e => e.LateRegEnabled).IsRequired().HasDefaultValue(true);
        builder.Property(e => e.LateRegUntilLevel).IsRequired().HasDefaultValue(4);
        builder.Property(e => e.BalancingThreshold).IsRequired().HasDefaultValue(1);
        builder.Property(e => e.DisplayMode).IsRequired().HasDefaultValue(nameof(DisplayMode.SingleLaptop));
        builder.Property(e => e.CreatedAt).IsRequired();
        builder.Property(e => e.UpdatedAt).IsRequired();
        // Deleting a tournament also deletes its TournamentPlayers rows.
        builder.HasMany(e => e.TournamentPlayers).WithOne(tp => tp.Tournament).HasForeignKey(tp => tp.TournamentId).OnDelete(DeleteBehavior.Cascade);
        // WithMany() has no navigation, so a ClockLayout keeps no list of tournaments, and
        // deleting a layout leaves its tournaments with a null ClockLayoutId.
        builder.HasOne(e => e.ClockLayout).WithMany().HasForeignKey(e => e.ClockLayoutId).OnDelete(DeleteBehavior.SetNull);
        // Self-reference: a tournament that other tournaments point to as Parent cannot be deleted
        // until those rows are removed or repointed.
        builder.HasOne(e => e.Parent).WithMany().HasForeignKey(e => e.ParentTournamentId).OnDelete(DeleteBehavior.Restrict);
        builder.Property(e => e.FlightLabel).HasMaxLength(32);
        builder.Property(e => e.IsMultiFlightParent).IsRequired().HasDefaultValue(false);
    }
}
