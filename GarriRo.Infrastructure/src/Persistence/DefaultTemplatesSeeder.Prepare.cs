using Microsoft.EntityFrameworkCore;

namespace GarriRo.Infrastructure.Persistence;

public static partial class DefaultTemplatesSeeder
{
    /// <summary>
    /// Removes stored default templates that have lost their levels, so the seeding that follows
    /// adds them again whole; templates with levels are kept as the user left them.
    /// </summary>
    private async static Task PrepareTemplatesAsync(GarriRoDbContext ctx)
    {
        var empty = await ctx.BlindTemplates
            .Where(t => DefaultTemplateNames.Contains(t.Name) && !t.Levels.Any())
            .ToListAsync();
        if (empty.Count == 0) return;
        ctx.BlindTemplates.RemoveRange(empty);
        await ctx.SaveChangesAsync();
    }
}
