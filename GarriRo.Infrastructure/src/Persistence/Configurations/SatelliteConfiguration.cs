using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Configurations;

public class SatelliteConfiguration : IEntityTypeConfiguration<SatelliteSettings>
{
    public void Configure(EntityTypeBuilder<SatelliteSettings> b)
    {
        b.ToTable("SatelliteSettings");
        b.HasKey(s => s.Id);
        // Stored by member name, so renaming a SatelliteType member breaks rows already saved.
        b.Property(s => s.Type).HasConversion<string>();
        // SatelliteTournamentId and ParentTournamentId are plain ids without navigations; the
        // parent may also be an external event named by ExternalParentName.
    }
}
