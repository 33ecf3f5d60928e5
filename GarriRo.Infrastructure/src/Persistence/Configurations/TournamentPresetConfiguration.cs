using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Configurations;

public class TournamentPresetConfiguration : IEntityTypeConfiguration<TournamentPreset>
{
    public void Configure(EntityTypeBuilder<TournamentPreset> b)
    {
        b.ToTable("TournamentPresets");
        b.HasKey(p => p.Id);
        // DefaultPresetsSeeder skips presets whose name is already stored, so Name is never null;
        // it is not unique.
        b.Property(p => p.Name).IsRequired();
        // Stored by member name, as Tournament stores the same enums.
        b.Property(p => p.Format).HasConversion<string>();
        b.Property(p => p.BuyInType).HasConversion<string>();
        b.Property(p => p.CreatedAt).IsRequired();
        b.Property(p => p.UpdatedAt).IsRequired();
        // The blind template is optional; deleting a template (BlindRepository does not check
        // presets) leaves the preset without a structure instead of failing.
        b.HasOne(p => p.BlindTemplate)
            .WithMany()
            .HasForeignKey(p => p.BlindTemplateId)
            .OnDelete(DeleteBehavior.SetNull);
    }
}
