/*
 * Maps blind templates to the BlindTemplates table with their one-to-many link to levels. It also
 * seeds three templates, whose Ids 1 to 3 are the TemplateId values the seeded levels point at, so
 * renumbering or removing one breaks that level seed.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Configurations;

public class BlindTemplateConfiguration : IEntityTypeConfiguration<BlindTemplate>
{
    public void Configure(EntityTypeBuilder<BlindTemplate> builder)
    {
        builder.ToTable("BlindTemplates");
        builder.HasKey(x => x.Id);
        builder.Property(x => x.Name).IsRequired();
        // Required, yet the database default of an empty string still gives a value to an insert
        // that leaves it out.
        builder.Property(x => x.Description).IsRequired().HasDefaultValue(string.Empty);
        // Seed timestamps are fixed constants, since HasData values that changed between builds
        // would alter the model each time.
        builder.Property(x => x.CreatedAt).IsRequired();
        builder.Property(x => x.UpdatedAt).IsRequired();

        // Deleting a template also deletes all its levels; this has to agree with the mirrored
        // setup in BlindLevelConfiguration.
        builder.HasMany(x => x.Levels)
            .WithOne(x => x.Template!)
            .HasForeignKey(x => x.TemplateId)
            .OnDelete(DeleteBehavior.Cascade);

        // Seed default templates
        builder.HasData(
            new BlindTemplate 
            { 
                Id = 1, 
                Name = "8-Minute Standard", 
                Description = "T1 - 8-minute break/level tournament",
                CreatedAt = new DateTime(2026, 4, 7),
                UpdatedAt = new DateTime(2026, 4, 7)
            },
            new BlindTemplate 
            { 
                Id = 2, 
                Name = "Short Tournament", 
                Description = "1-minute break/level tournament",
                CreatedAt = new DateTime(2026, 4, 7),
                UpdatedAt = new DateTime(2026, 4, 7)
            },
            new BlindTemplate 
            { 
                Id = 3, 
                Name = "Deep Stack", 
                Description = "Deep stack tournament",
                CreatedAt = new DateTime(2026, 4, 7),
                UpdatedAt = new DateTime(2026, 4, 7)
            }
        );
    }
}
