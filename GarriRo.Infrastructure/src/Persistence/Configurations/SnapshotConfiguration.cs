using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Configurations;

public class SnapshotConfiguration : IEntityTypeConfiguration<Snapshot>
{
    public void Configure(EntityTypeBuilder<Snapshot> b)
    {
        b.ToTable("Snapshots");
        b.HasKey(s => s.Id);
        // Stored by member name, so renaming a SnapshotType member breaks rows already saved.
        b.Property(s => s.Type).HasConversion<string>();
        b.Property(s => s.Timestamp).IsRequired();
        b.Property(s => s.Data).IsRequired();
        // SnapshotService writes the SHA-256 of Data as 64 hex characters.
        b.Property(s => s.SHA256Hash).IsRequired().HasMaxLength(64);
        // Deleting a tournament deletes its save points.
        b.HasOne(s => s.Tournament)
            .WithMany()
            .HasForeignKey(s => s.TournamentId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
