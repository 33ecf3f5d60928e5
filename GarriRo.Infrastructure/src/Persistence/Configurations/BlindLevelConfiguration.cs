/*
 * Maps blind-level rows to the BlindLevels table, ties each row to its template through
 * TemplateId, and seeds three schedules: eight levels for template 1 and ten each for templates 2
 * and 3. EF Core calls Configure while building the model, and the seeded rows turn into inserts
 * in the migrations generated from it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Configurations;

public class BlindLevelConfiguration : IEntityTypeConfiguration<BlindLevel>
{
    public void Configure(EntityTypeBuilder<BlindLevel> builder)
    {
        builder.ToTable("BlindLevels");
        // Seed rows must set Id explicitly, and the Ids 1 to 28 run on across all three templates
        // instead of restarting per template, so new seed rows need Ids above 28.
        builder.HasKey(x => x.Id);
        // LevelNumber restarts at 1 for each template, so it orders levels only together with
        // TemplateId; nothing here makes that pair unique.
        builder.Property(x => x.LevelNumber).IsRequired();
        builder.Property(x => x.SmallBlind).IsRequired();
        builder.Property(x => x.BigBlind).IsRequired();
        // Ante and BBAnte get no IsRequired, so whether they accept nulls follows their property
        // types; the seed rows never set them.
        builder.Property(x => x.Ante);
        builder.Property(x => x.BBAnte);
        // A schedule's length is the sum of its rows' durations: template 1 runs 8 × 8 = 64
        // minutes, template 2 10 × 12 = 120 and template 3 10 × 15 = 150.
        builder.Property(x => x.DurationMinutes).IsRequired();
        // The database default covers inserts that leave the column out; every seeded row sets
        // false anyway, so no seeded schedule has a break level.
        builder.Property(x => x.IsBreak).IsRequired().HasDefaultValue(false);

        // The same relationship is configured from the template side with the same key and cascade
        // delete, so both must be kept in step. Each seeded TemplateId must match a template Id
        // seeded there. In every seeded row BigBlind is twice SmallBlind, for example 125 and 250
        // at level 4 of template 3.
        builder.HasOne(x => x.Template)
            .WithMany(x => x.Levels)
            .HasForeignKey(x => x.TemplateId)
            .OnDelete(DeleteBehavior.Cascade);

        // Standard 8-minute tournament (T1) - 8 levels
        builder.HasData(
            // 8-minute tournament
            new BlindLevel { Id = 1, TemplateId = 1, LevelNumber = 1, SmallBlind = 50, BigBlind = 100, DurationMinutes = 8, IsBreak = false },
            new BlindLevel { Id = 2, TemplateId = 1, LevelNumber = 2, SmallBlind = 75, BigBlind = 150, DurationMinutes = 8, IsBreak = false },
            new BlindLevel { Id = 3, TemplateId = 1, LevelNumber = 3, SmallBlind = 100, BigBlind = 200, DurationMinutes = 8, IsBreak = false },
            new BlindLevel { Id = 4, TemplateId = 1, LevelNumber = 4, SmallBlind = 150, BigBlind = 300, DurationMinutes = 8, IsBreak = false },
            new BlindLevel { Id = 5, TemplateId = 1, LevelNumber = 5, SmallBlind = 200, BigBlind = 400, DurationMinutes = 8, IsBreak = false },
            new BlindLevel { Id = 6, TemplateId = 1, LevelNumber = 6, SmallBlind = 300, BigBlind = 600, DurationMinutes = 8, IsBreak = false },
            new BlindLevel { Id = 7, TemplateId = 1, LevelNumber = 7, SmallBlind = 400, BigBlind = 800, DurationMinutes = 8, IsBreak = false },
            new BlindLevel { Id = 8, TemplateId = 1, LevelNumber = 8, SmallBlind = 500, BigBlind = 1000, DurationMinutes = 8, IsBreak = false },
            // Short Tournament
            new BlindLevel { Id = 9, TemplateId = 2, LevelNumber = 1, SmallBlind = 100, BigBlind = 200, DurationMinutes = 12, IsBreak = false },
            new BlindLevel { Id = 10, TemplateId = 2, LevelNumber = 2, SmallBlind = 150, BigBlind = 300, DurationMinutes = 12, IsBreak = false },
            new BlindLevel { Id = 11, TemplateId = 2, LevelNumber = 3, SmallBlind = 200, BigBlind = 400, DurationMinutes = 12, IsBreak = false },
            new BlindLevel { Id = 12, TemplateId = 2, LevelNumber = 4, SmallBlind = 250, BigBlind = 500, DurationMinutes = 12, IsBreak = false },
            new BlindLevel { Id = 13, TemplateId = 2, LevelNumber = 5, SmallBlind = 300, BigBlind = 600, DurationMinutes = 12, IsBreak = false },
            new BlindLevel { Id = 14, TemplateId = 2, LevelNumber = 6, SmallBlind = 400, BigBlind = 800, DurationMinutes = 12, IsBreak = false },
            new BlindLevel { Id = 15, TemplateId = 2, LevelNumber = 7, SmallBlind = 500, BigBlind = 1000, DurationMinutes = 12, IsBreak = false },
            new BlindLevel { Id = 16, TemplateId = 2, LevelNumber = 8, SmallBlind = 600, BigBlind = 1200, DurationMinutes = 12, IsBreak = false },
            new BlindLevel { Id = 17, TemplateId = 2, LevelNumber = 9, SmallBlind = 800, BigBlind = 1600, DurationMinutes = 12, IsBreak = false },
            new BlindLevel { Id = 18, TemplateId = 2, LevelNumber = 10, SmallBlind = 1000, BigBlind = 2000, DurationMinutes = 12, IsBreak = false },
            // Deep Stack
            new BlindLevel { Id = 19, TemplateId = 3, LevelNumber = 1, SmallBlind = 50, BigBlind = 100, DurationMinutes = 15, IsBreak = false },
            new BlindLevel { Id = 20, TemplateId = 3, LevelNumber = 2, SmallBlind = 75, BigBlind = 150, DurationMinutes = 15, IsBreak = false },
            new BlindLevel { Id = 21, TemplateId = 3, LevelNumber = 3, SmallBlind = 100, BigBlind = 200, DurationMinutes = 15, IsBreak = false },
            new BlindLevel { Id = 22, TemplateId = 3, LevelNumber = 4, SmallBlind = 125, BigBlind = 250, DurationMinutes = 15, IsBreak = false },
            new BlindLevel { Id = 23, TemplateId = 3, LevelNumber = 5, SmallBlind = 150, BigBlind = 300, DurationMinutes = 15, IsBreak = false },
            new BlindLevel { Id = 24, TemplateId = 3, LevelNumber = 6, SmallBlind = 200, BigBlind = 400, DurationMinutes = 15, IsBreak = false },
            new BlindLevel { Id = 25, TemplateId = 3, LevelNumber = 7, SmallBlind = 250, BigBlind = 500, DurationMinutes = 15, IsBreak = false },
            new BlindLevel { Id = 26, TemplateId = 3, LevelNumber = 8, SmallBlind = 300, BigBlind = 600, DurationMinutes = 15, IsBreak = false },
            new BlindLevel { Id = 27, TemplateId = 3, LevelNumber = 9, SmallBlind = 400, BigBlind = 800, DurationMinutes = 15, IsBreak = false },
            new BlindLevel { Id = 28, TemplateId = 3, LevelNumber = 10, SmallBlind = 500, BigBlind = 1000, DurationMinutes = 15, IsBreak = false }
        );
    }
}
