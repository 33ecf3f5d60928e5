using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Configurations;

public class ClockLayoutConfiguration : IEntityTypeConfiguration<ClockLayout>
{
    public void Configure(EntityTypeBuilder<ClockLayout> b)
    {
        b.ToTable("ClockLayouts");
        b.HasKey(l => l.Id);
        // Not unique: ClockLayoutSeeder allows several layouts to share a name.
        b.Property(l => l.Name).IsRequired();
        // Stored by member name, so renaming a BackgroundImageMode member breaks rows already saved.
        b.Property(l => l.BackgroundMode).HasConversion<string>();
        b.Property(l => l.CreatedAt).IsRequired();
        b.Property(l => l.UpdatedAt).IsRequired();
        // The Cells relationship (cascade on layout delete) is configured from the cell side in
        // ClockLayoutCellConfiguration; Tournament.ClockLayout (set null) in TournamentConfiguration.
    }
}
