using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Configurations;

public class TournamentTableConfiguration : IEntityTypeConfiguration<TournamentTable>
{
    public void Configure(EntityTypeBuilder<TournamentTable> b)
    {
        b.ToTable("TournamentTables");
        b.HasKey(t => t.Id);
        b.Property(t => t.Name).IsRequired();
        // Stored by member name, so renaming a TableStatus member breaks rows already saved.
        b.Property(t => t.Status).HasConversion<string>();
        // Counts over the loaded seats, never stored.
        b.Ignore(t => t.OccupiedCount);
        b.Ignore(t => t.FreeSeats);
        // The table has no navigation to its tournament; deleting a tournament deletes its tables
        // (and, through TableSeatConfiguration, their seats).
        b.HasOne<Tournament>()
            .WithMany()
            .HasForeignKey(t => t.TournamentId)
            .OnDelete(DeleteBehavior.Cascade);
        // The Seats relationship is configured from the seat side in TableSeatConfiguration.
    }
}
