using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Configurations;

public class TicketConfiguration : IEntityTypeConfiguration<SatelliteTicket>
{
    public void Configure(EntityTypeBuilder<SatelliteTicket> b)
    {
        b.ToTable("SatelliteTickets");
        b.HasKey(t => t.Id);
        // Stored by member name, so renaming a TicketStatus member breaks rows already saved.
        b.Property(t => t.Status).HasConversion<string>();
        // Tickets belong to the satellite that issued them and go with it.
        b.HasOne(t => t.Satellite)
            .WithMany()
            .HasForeignKey(t => t.SatelliteId)
            .OnDelete(DeleteBehavior.Cascade);
        // A ticket carries a value owed to its holder, so a player holding tickets cannot be
        // deleted until they are removed.
        b.HasOne(t => t.Player)
            .WithMany()
            .HasForeignKey(t => t.PlayerId)
            .OnDelete(DeleteBehavior.Restrict);
        // UsedOnTournamentId is an audit id only, with no relationship.
    }
}
