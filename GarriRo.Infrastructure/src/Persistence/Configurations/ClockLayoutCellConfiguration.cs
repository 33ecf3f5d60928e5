/*
 * Maps clock layout cells to their table, binding each cell to its parent layout and letting the
 * database supply defaults for size, emphasis, label visibility and bounty count; enum fields are
 * stored as their names.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Configurations;

public class ClockLayoutCellConfiguration : IEntityTypeConfiguration<ClockLayoutCell>
{
    public void Configure(EntityTypeBuilder<ClockLayoutCell> b)
    {
        b.ToTable("ClockLayoutCells");
        b.HasKey(c => c.Id);
        b.Property(c => c.DataType).HasConversion<string>().HasMaxLength(40);
        b.Property(c => c.Alignment).HasConversion<string>().HasMaxLength(10);
        b.Property(c => c.VerticalAlign).HasConversion<string>().HasMaxLength(10);
        b.Property(c => c.ForegroundHex).HasMaxLength(10).HasDefaultValue("#000000");
        b.Property(c => c.FontSizePercent).HasDefaultValue(100);
        b.Property(c => c.FontFamily).HasMaxLength(80);
        b.Property(c => c.Bold).HasDefaultValue(false);
        b.Property(c => c.Italic).HasDefaultValue(false);
        // As false is the CLR default, EF Core omits this column on insert when the value is
        // false, so the database stores true.
        b.Property(c => c.ShowLabel).HasDefaultValue(true);
        b.Property(c => c.CustomText).HasMaxLength(200);
        b.Property(c => c.LabelOverride).HasMaxLength(100);
        b.Property(c => c.LabelForegroundHex).HasMaxLength(10);
        b.Property(c => c.TopBountiesCount).HasDefaultValue(10);
        // Deleting a layout also deletes its cells in the database.
        b.HasOne(c => c.Layout).WithMany(l => l.Cells).HasForeignKey(c => c.ClockLayoutId).OnDelete(DeleteBehavior.Cascade);
        b.HasIndex(c => c.CellStylePresetId);
    }
}
