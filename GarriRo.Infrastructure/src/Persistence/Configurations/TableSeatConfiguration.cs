using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Configurations;

public class TableSeatConfiguration : IEntityTypeConfiguration<TableSeat>
{
    public void Configure(EntityTypeBuilder<TableSeat> b)
    {
        b.ToTable("TableSeats");
        b.HasKey(s => s.Id);
        // Derived from PlayerId, never stored.
        b.Ignore(s => s.IsOccupied);
        // Deleting a table deletes its seats; TableRepository removes a table without loading them.
        b.HasOne(s => s.Table)
            .WithMany(t => t.Seats)
            .HasForeignKey(s => s.TableId)
            .OnDelete(DeleteBehavior.Cascade);
        // A free seat has a null PlayerId, so deleting a player frees the seats they held.
        b.HasOne(s => s.Player)
            .WithMany()
            .HasForeignKey(s => s.PlayerId)
            .OnDelete(DeleteBehavior.SetNull);
    }
}
