/*
 * Maps AppSetting to its own table, keyed by Id, with a required Key of at most 200 characters and
 * a required Value.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Configurations;

public class AppSettingConfiguration : IEntityTypeConfiguration<AppSetting>
{
    public void Configure(EntityTypeBuilder<AppSetting> b)
    {
        b.ToTable("AppSetting");
        b.HasKey(s => s.Id);
        b.Property(s => s.Key).IsRequired().HasMaxLength(200);
        b.Property(s => s.Value).IsRequired();
        // The unique index makes the database reject a second row with the same Key on save.
        b.HasIndex(s => s.Key).IsUnique();
    }
}
