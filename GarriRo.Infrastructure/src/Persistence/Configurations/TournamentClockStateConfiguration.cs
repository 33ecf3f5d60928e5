using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Configurations;

public class TournamentClockStateConfiguration : IEntityTypeConfiguration<TournamentClockState>
{
    public void Configure(EntityTypeBuilder<TournamentClockState> b)
    {
        b.ToTable("TournamentClockStates");
        // One state per tournament: the entity has no Id and is keyed by its tournament. The key
        // is always set by the caller (ClockStateStore), never generated.
        b.HasKey(s => s.TournamentId);
        b.Property(s => s.TournamentId).ValueGeneratedNever();
        b.Property(s => s.SavedAtUtc).IsRequired();
        // The key is also the foreign key to the tournament (ClockStateStore checks the tournament
        // exists before saving); deleting a tournament deletes its clock state.
        b.HasOne<Tournament>()
            .WithOne()
            .HasForeignKey<TournamentClockState>(s => s.TournamentId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
