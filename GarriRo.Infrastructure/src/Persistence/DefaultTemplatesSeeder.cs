/*
 * Seeds the blind-template table with five default templates, each an ordered list of blind levels
 * with a fixed duration per level. SeedAsync first runs a cleanup pass that strips a legacy prefix
 * from template names, or deletes the prefixed copy when its stripped name is already taken, and
 * saves those edits. Next it reads the stored names and adds each built default whose name is not
 * yet present, then saves once. Each template is built in memory from a table of rows that
 * AddLevels turns into numbered levels.
 */
using Microsoft.EntityFrameworkCore;
using GarriRo.Domain.Entities;
using App.Text;
namespace GarriRo.Infrastructure.Persistence;

public static partial class DefaultTemplatesSeeder
{
    public async static Task SeedAsync(GarriRoDbContext ctx)
    {
        // Cleanup saves before the name query below, so a legacy template renamed here counts as
        // existing and its default is not inserted a second time.
        await CleanupDuplicatesAsync(ctx);
        await PrepareTemplatesAsync(ctx);
        // List.Contains compares ordinally and case-sensitively, unlike the case-insensitive set
        // used in the cleanup.
        var existingNames = await ctx.BlindTemplates.Select(t => t.Name).ToListAsync();
        foreach (var t in BuildDefaultTemplates())
            if (!existingNames.Contains(t.Name))
                ctx.BlindTemplates.Add(t);

        // One save commits every added template together with the levels attached to its Levels
        // collection.
        await ctx.SaveChangesAsync();
    }

    private async static Task CleanupDuplicatesAsync(GarriRoDbContext ctx)
    {
        var templates = await ctx.BlindTemplates.ToListAsync();
        // The set holds every name already taken, ignoring case, and grows as templates are
        // renamed in this loop. If two legacy templates strip to the same name, the first is
        // renamed and the second is then found as a duplicate and removed.
        var existing = new HashSet<string>(templates.Select(t => t.Name), StringComparer.OrdinalIgnoreCase);
        var changed = false;
        foreach (var t in templates)
        {
            if (!t.Name.StartsWith(StringTable.LegacyTemplatePrefix(), StringComparison.OrdinalIgnoreCase))
                continue;
            // The name loses the prefix, then any leading spaces, dashes, colons or bars, then
            // outer whitespace; for example "<prefix> — Turbo" becomes "Turbo".
            var stripped = t.Name.Substring(StringTable.LegacyTemplatePrefix().Length).TrimStart(' ', '—', '-', ':', '|').Trim();
            // A name made only of the prefix and separators is left as it is.
            if (string.IsNullOrEmpty(stripped))
                continue;
            if (!existing.Contains(stripped))
            {
                t.Name = stripped;
                existing.Add(stripped);
                changed = true;
            }
            else if (templates.FirstOrDefault(x => x.Id != t.Id && string.Equals(x.Name, stripped, StringComparison.OrdinalIgnoreCase)) is not null)
            {
                // The stripped name already belongs to another template, compared ignoring case,
                // so the prefixed copy is deleted instead of renamed.
                ctx.BlindTemplates.Remove(t);
                changed = true;
            }
        }

        // Skips the database round trip when nothing was renamed or removed.
        if (changed)
            await ctx.SaveChangesAsync();
    }

    private static readonly string[] DefaultTemplateNames = new[] {StringTable.TemplateName1(), StringTable.TemplateName2(), StringTable.TemplateName3(), StringTable.TemplateName4(), StringTable.TemplateName5()};
    /// <summary>
    /// Insertion order of the defaults; each builder creates a new entity on every call.
    /// </summary>
    private static List<BlindTemplate> BuildDefaultTemplates() => new List<BlindTemplate>
    {
        CreateTwelveMinuteTemplate(), CreateFifteenMinuteTemplate(), CreateTenMinuteTemplate(), CreateFiveMinuteTemplate(), CreateTwentyMinuteTemplate()
    };

    private static BlindTemplate CreateTwelveMinuteTemplate()
    {
        // UtcNow is read once per property, so CreatedAt and UpdatedAt can differ by a tick.
        var t = new BlindTemplate { Name = StringTable.TemplateName1(), Description = StringTable.TemplateDescription1(), CreatedAt = DateTime.UtcNow, UpdatedAt = DateTime.UtcNow };

        // Each row is small blind, big blind and minutes; the big blind is double the small blind
        // in every row here.
        var levels = new[]
        {
            new[]{25,50,12}, new[]{50,100,12}, new[]{75,150,12}, new[]{100,200,12},
            new[]{150,300,12}, new[]{200,400,12}, new[]{300,600,12}, new[]{400,800,12},
            new[]{500,1000,12}, new[]{600,1200,12}, new[]{800,1600,12}, new[]{1000,2000,12},
            new[]{1500,3000,12}, new[]{2000,4000,12}, new[]{2500,5000,12}, new[]{3000,6000,12},
            new[]{4000,8000,12}, new[]{5000,10000,12},
        };
        AddLevels(t, levels);
        return t;
    }

    private static BlindTemplate CreateFifteenMinuteTemplate()
    {
        var t = new BlindTemplate { Name = StringTable.TemplateName2(), Description = StringTable.TemplateDescription2(), CreatedAt = DateTime.UtcNow, UpdatedAt = DateTime.UtcNow };

        var levels = new[]
        {
            new[]{25,50,15}, new[]{50,100,15}, new[]{75,150,15}, new[]{100,200,15},
            new[]{150,300,15}, new[]{200,400,15}, new[]{250,500,15}, new[]{300,600,15},
            new[]{400,800,15}, new[]{500,1000,15}, new[]{600,1200,15}, new[]{800,1600,15},
            new[]{1000,2000,15}, new[]{1200,2400,15}, new[]{1500,3000,15}, new[]{2000,4000,15},
            new[]{2500,5000,15}, new[]{3000,6000,15}, new[]{4000,8000,15}, new[]{5000,10000,15},
            new[]{6000,12000,15}, new[]{8000,16000,15},
        };
        AddLevels(t, levels);
        return t;
    }

    private static BlindTemplate CreateTenMinuteTemplate()
    {
        var t = new BlindTemplate { Name = StringTable.TemplateName3(), Description = StringTable.TemplateDescription3(), CreatedAt = DateTime.UtcNow, UpdatedAt = DateTime.UtcNow };

        var levels = new[]
        {
            new[]{25,50,10}, new[]{50,100,10}, new[]{75,150,10}, new[]{100,200,10},
            new[]{150,300,10}, new[]{250,500,10}, new[]{400,800,10}, new[]{600,1200,10},
            new[]{800,1600,10}, new[]{1200,2400,10}, new[]{1500,3000,10}, new[]{2000,4000,10},
            new[]{3000,6000,10}, new[]{4000,8000,10}, new[]{6000,12000,10}, new[]{8000,16000,10},
            new[]{10000,20000,10},
        };
        AddLevels(t, levels);
        return t;
    }

    private static BlindTemplate CreateFiveMinuteTemplate()
    {
        var t = new BlindTemplate { Name = StringTable.TemplateName4(), Description = StringTable.TemplateDescription4(), CreatedAt = DateTime.UtcNow, UpdatedAt = DateTime.UtcNow };

        var levels = new[]
        {
            new[]{25,50,5}, new[]{50,100,5}, new[]{75,150,5}, new[]{100,200,5},
            new[]{200,400,5}, new[]{300,600,5}, new[]{500,1000,5}, new[]{800,1600,5},
            new[]{1200,2400,5}, new[]{2000,4000,5}, new[]{3000,6000,5}, new[]{5000,10000,5},
            new[]{8000,16000,5}, new[]{12000,24000,5}, new[]{20000,40000,5},
        };
        AddLevels(t, levels);
        return t;
    }

    private static BlindTemplate CreateTwentyMinuteTemplate()
    {
        var t = new BlindTemplate { Name = StringTable.TemplateName5(), Description = StringTable.TemplateDescription5()
            , CreatedAt = DateTime.UtcNow, UpdatedAt = DateTime.UtcNow };

        var levels = new[]
        {
            new[]{25,50,20}, new[]{50,100,20}, new[]{75,150,20}, new[]{100,200,20},
            new[]{150,300,20}, new[]{200,400,20}, new[]{250,500,20}, new[]{300,600,20},
            new[]{400,800,20}, new[]{500,1000,20}, new[]{600,1200,20}, new[]{800,1600,20},
            new[]{1000,2000,20}, new[]{1200,2400,20}, new[]{1500,3000,20}, new[]{2000,4000,20},
            new[]{2500,5000,20}, new[]{3000,6000,20}, new[]{4000,8000,20}, new[]{5000,10000,20},
            new[]{6000,12000,20}, new[]{8000,16000,20}, new[]{10000,20000,20},
        };
        AddLevels(t, levels);
        return t;
    }

    /// <summary>
    /// Level numbers follow row order starting at 1. The ante is copied from the big blind, and no
    /// level is a break. For example, row {25,50,12} at index 0 becomes level 1 with small blind
    /// 25, big blind 50, ante 50 and 12 minutes.
    /// </summary>
    private static void AddLevels(BlindTemplate t, int[][] levels)
    {
        // The rows must be in play order, since LevelNumber is taken from the position in the
        // array.
        for (int i = 0; i < levels.Length; i++)
        {
            var l = levels[i];
            t.Levels.Add(new BlindLevel
            {
                LevelNumber = i + 1,
                SmallBlind = l[0],
                BigBlind = l[1],
                Ante = l[1],
                DurationMinutes = l[2],
                IsBreak = false,
            });
        }
    }
}
