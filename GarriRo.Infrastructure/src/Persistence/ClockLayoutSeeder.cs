/*
 * Seeds the built-in clock layout templates into the database and can be run again without
 * creating duplicates. SeedAsync first renames or deletes template rows stored under an old name
 * and saves. It then reads the names of stored templates and inserts only the factory-built
 * templates whose names are missing. Before insertion, ApplyDefaultDisplay fills in font and
 * label-colour defaults and forces bold on some data types. A final pass replaces the cells of any
 * stored template where no cell has a font family with clones of the seed cells, so older rows
 * also pick up these display defaults.
 */
using Microsoft.EntityFrameworkCore;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Infrastructure.Persistence;

public static class ClockLayoutSeeder
{
    /// <summary>
    /// Default FontFamily for cells that have none; in the final pass, a stored cell with any
    /// non-blank font family marks its layout as already having display settings.
    /// </summary>
    private const string Font = "Segoe UI Variable, Segoe UI, Arial";
    private const string Gold = "#C5A059";

    public static async Task SeedAsync(GarriRoDbContext db)
    {
        // Pairs of (current name, old name) for templates that were stored under a different name.
        var templateNames = new[]
        {
            ("Standard matchday", "Standard matchday (legacy layout)"),
        };

        foreach (var (newName, oldName) in templateNames)
        {
            var existing = await db.ClockLayouts
                .Where(l => l.IsTemplate && l.Name == oldName)
                .ToListAsync();
            if (existing.Count == 0) continue;

            // If the new name is already taken, the old rows are removed so two templates don't
            // end up with it; otherwise each old row is renamed, e.g. one row named "Standard
            // matchday (legacy layout)" becomes "Standard matchday".
            var newNameExists = await db.ClockLayouts.AnyAsync(l => l.IsTemplate && l.Name == newName);
            if (newNameExists)
                db.ClockLayouts.RemoveRange(existing);
            else
                foreach (var l in existing)
                    l.Name = newName;
        }

        // Renames must be saved before existingNames is read: that query goes to the database, so
        // unsaved renames would be missed and the template inserted a second time.
        if (db.ChangeTracker.HasChanges())
            await db.SaveChangesAsync();

        // Loaded into a set once, so the Contains filter below runs in memory without another
        // query per template.
        var existingNames = (await db.ClockLayouts
            .Where(l => l.IsTemplate)
            .Select(l => l.Name)
            .ToListAsync()).ToHashSet();

        var templates = new List<ClockLayout>
        {
            StandardMatchdayLayout(),
            MinimalFootballLayout(),
            CompactInfoBarLayout(),
            ManagerOverviewLayout(),
            AwayTeamHighlightLayout(),
            ScoreFocusLayout(),
            ScoreStripLayout(),
            PostMatchLayout(),
        };

        // Defaults are applied in place (the return value is ignored), before both the insert and
        // the later cloning, so both paths carry the same font and label colour.
        foreach (var t in templates)
            ApplyDefaultDisplay(t);

        // Only missing names are inserted; a stored template with the same name keeps its own
        // cells unless the backfill below replaces them.
        var toAdd = templates.Where(t => !existingNames.Contains(t.Name)).ToList();
        if (toAdd.Count > 0)
        {
            db.ClockLayouts.AddRange(toAdd);
            await db.SaveChangesAsync();
        }

        foreach (var seed in templates)
        {
            // Include loads the cells so that Clear and Add below work on the tracked collection.
            var existing = await db.ClockLayouts.Include(l => l.Cells).FirstOrDefaultAsync(l => l.IsTemplate && l.Name == seed.Name);
            if (existing is null) continue;
            // A template is refilled only when none of its cells has a font family, including one
            // with no cells at all; templates inserted just above already have Font on every cell,
            // so they are skipped.
            if (!existing.Cells.Any(c => !string.IsNullOrWhiteSpace(c.FontFamily)))
            {
                existing.Cells.Clear();
                // Clones are new cell objects that copy only the listed display and grid
                // properties, so the seed's own cell entities are not attached to the stored
                // layout.
                foreach (var c in seed.Cells)
                    existing.Cells.Add(CloneCell(c));
            }
        }

        if (db.ChangeTracker.HasChanges())
            await db.SaveChangesAsync();
    }

    /// <summary>
    /// Font and label colour are filled only when blank, so values set by a layout are kept. Bold
    /// is forced on for Score, HomeTeam and MatchdayKeywords whatever the seed says, e.g. every
    /// Score cell below ends up bold.
    /// </summary>
    private static ClockLayout ApplyDefaultDisplay(ClockLayout t)
    {
        foreach (var c in t.Cells)
        {
            if (string.IsNullOrWhiteSpace(c.FontFamily))
                c.FontFamily = Font;
            if (string.IsNullOrWhiteSpace(c.LabelForegroundHex))
                c.LabelForegroundHex = Gold;
            if (c.DataType is ClockDataType.Score or ClockDataType.HomeTeam or ClockDataType.MatchdayKeywords)
                c.Bold = true;
        }
        return t;
    }

    private static ClockLayoutCell CloneCell(ClockLayoutCell c) => new()
    {
        ColStart = c.ColStart,
        ColEnd = c.ColEnd,
        RowStart = c.RowStart,
        RowEnd = c.RowEnd,
        DataType = c.DataType,
        CustomText = c.CustomText,
        FontSizePercent = c.FontSizePercent,
        FontSizePoints = c.FontSizePoints,
        FontFamily = c.FontFamily,
        Bold = c.Bold,
        Italic = c.Italic,
        ForegroundHex = c.ForegroundHex,
        LabelOverride = c.LabelOverride,
        ShowLabel = c.ShowLabel,
        LabelForegroundHex = c.LabelForegroundHex,
        LabelFontSizePoints = c.LabelFontSizePoints,
        BorderColorHex = c.BorderColorHex,
        BorderTopPx = c.BorderTopPx,
        BorderRightPx = c.BorderRightPx,
        BorderBottomPx = c.BorderBottomPx,
        BorderLeftPx = c.BorderLeftPx,
    };

    /// <summary>
    /// Takes start and end column and row numbers; the layouts below stay within columns 1 to 6 and
    /// rows 1 to 4. Size becomes FontSizePercent, 100 by default, and ShowLabel is left unset.
    /// </summary>
    private static ClockLayoutCell Cell(int c1, int c2, int r1, int r2, ClockDataType type, int size = 100, string fg = "#F5F5F5") =>
        new() { ColStart = c1, ColEnd = c2, RowStart = r1, RowEnd = r2, DataType = type, FontSizePercent = size, ForegroundHex = fg };

    /// <summary>
    /// Sets LabelOverride and turns ShowLabel on, e.g. Cell(1, 1, 2, 2, KickOff, "Kick off", 90)
    /// shows the label "Kick off" with text at 90 percent.
    /// </summary>
    private static ClockLayoutCell Cell(int c1, int c2, int r1, int r2, ClockDataType type, string label, int size = 100, string fg = "#F5F5F5") =>
        new() { ColStart = c1, ColEnd = c2, RowStart = r1, RowEnd = r2, DataType = type, FontSizePercent = size, ForegroundHex = fg, LabelOverride = label, ShowLabel = true };

    /// <summary>
    /// Builds a fixed-text cell with its label hidden; bold is passed in here, while Cell leaves
    /// Bold to ApplyDefaultDisplay.
    /// </summary>
    private static ClockLayoutCell Custom(int c1, int c2, int r1, int r2, string text, int size = 100, string fg = "#F5F5F5", bool bold = false) =>
        new() { ColStart = c1, ColEnd = c2, RowStart = r1, RowEnd = r2, DataType = ClockDataType.CustomText, CustomText = text, FontSizePercent = size, ForegroundHex = fg, Bold = bold, ShowLabel = false };

    /// <summary>
    /// Its name is the rename target in templateNames, so a renamed legacy row counts as existing
    /// and this seed is not inserted; that row can still receive these cells in the backfill.
    /// </summary>
    private static ClockLayout StandardMatchdayLayout() => new()
    {
        Name = "Standard matchday",
        IsTemplate = true,
        Cells =
        {
            Cell(1, 6, 1, 1, ClockDataType.MatchNameHeader, 80, "#F5F5F5"),
            Cell(1, 1, 2, 2, ClockDataType.KickOff, "Kick off", 90, "#F5F5F5"),
            Cell(2, 2, 2, 2, ClockDataType.Generic, "Hour", 90, Gold),
            Cell(1, 1, 3, 3, ClockDataType.CountdownTitle, "Before game", 80, Gold),
            Cell(2, 2, 3, 3, ClockDataType.CountdownDays, "Days", 80, Gold),
            Cell(3, 4, 2, 3, ClockDataType.Score, 220, "#F5F5F5"),
            Cell(5, 6, 2, 2, ClockDataType.GameStartsTitle, "Game starts", 90, Gold),
            Cell(5, 6, 3, 3, ClockDataType.AgeCategory, "Position", 80, Gold),
            Cell(1, 3, 4, 4, ClockDataType.AwayTeam, "Away team", 120, Gold),
            Cell(4, 6, 4, 4, ClockDataType.Sponsor, "Powered by", 100, "#A9A9B3"),
        },
    };

    /// <summary>
    /// Columns 1 to 2 hold the times, columns 3 to 4 the teams around a score spanning rows 2 to 3,
    /// and columns 5 to 6 the Generic and Sponsor cells.
    /// </summary>
    private static ClockLayout MinimalFootballLayout() => new()
    {
        Name = "Minimal football",
        IsTemplate = true,
        Cells =
        {
            Cell(1, 2, 1, 1, ClockDataType.KickOff, 100, "#F5F5F5"),
            Cell(1, 2, 2, 2, ClockDataType.KickOffDelayed, 100, "#F5F5F5"),
            Cell(1, 2, 3, 3, ClockDataType.Timer, 100, Gold),
            Cell(1, 2, 4, 4, ClockDataType.CountdownDelayed, 100, Gold),
            Cell(3, 4, 1, 1, ClockDataType.HomeTeam, 100, Gold),
            Cell(3, 4, 2, 3, ClockDataType.Score, 180, "#F5F5F5"),
            Cell(3, 4, 4, 4, ClockDataType.AwayTeam, 100, Gold),
            Cell(5, 6, 1, 3, ClockDataType.Generic, 130, Gold),
            Cell(5, 6, 4, 4, ClockDataType.Sponsor, 100, "#A9A9B3"),
        },
    };

    /// <summary>
    /// The home team and the score span the full width of columns 1 to 6, with three cells sharing
    /// row 4 beneath them.
    /// </summary>
    private static ClockLayout CompactInfoBarLayout() => new()
    {
        Name = "Compact info bar",
        IsTemplate = true,
        Cells =
        {
            Cell(1, 6, 1, 1, ClockDataType.HomeTeam, 100, Gold),
            Cell(1, 6, 2, 3, ClockDataType.Score, 200, "#F5F5F5"),
            Cell(1, 2, 4, 4, ClockDataType.AwayTeam, 100, Gold),
            Cell(3, 4, 4, 4, ClockDataType.Sponsor, 100, "#A9A9B3"),
            Cell(5, 6, 4, 4, ClockDataType.Generic, 100, Gold),
        },
    };

    /// <summary>
    /// The score takes the top-left block of columns 1 to 3, rows 1 to 2, and KickOffDate fills the
    /// whole bottom row.
    /// </summary>
    private static ClockLayout ManagerOverviewLayout() => new()
    {
        Name = "Manager overview",
        IsTemplate = true,
        Cells =
        {
            Cell(1, 3, 1, 2, ClockDataType.Score, 180, "#F5F5F5"),
            Cell(4, 6, 1, 1, ClockDataType.HomeTeam, 100, Gold),
            Cell(4, 6, 2, 2, ClockDataType.Generic, 100, Gold),
            Cell(1, 2, 3, 3, ClockDataType.AwayTeam, 100, Gold),
            Cell(3, 4, 3, 3, ClockDataType.Sponsor, 100, "#A9A9B3"),
            Cell(5, 6, 3, 3, ClockDataType.GameStartsTitle, 100, Gold),
            Cell(1, 6, 4, 4, ClockDataType.KickOffDate, 100, "#F5F5F5"),
        },
    };

    /// <summary>
    /// The kick-off date spans row 3, while row 4 is split into three two-column cells.
    /// </summary>
    private static ClockLayout AwayTeamHighlightLayout() => new()
    {
        Name = "Away team highlight",
        IsTemplate = true,
        Cells =
        {
            Cell(1, 2, 1, 2, ClockDataType.Score, 150, "#F5F5F5"),
            Cell(3, 4, 1, 1, ClockDataType.HomeTeam, 100, Gold),
            Cell(3, 4, 2, 2, ClockDataType.AwayTeam, 100, Gold),
            Cell(5, 6, 1, 1, ClockDataType.KickOff, 100, "#F5F5F5"),
            Cell(5, 6, 2, 2, ClockDataType.KickOffDelayed, 100, "#F5F5F5"),
            Cell(1, 6, 3, 3, ClockDataType.KickOffDate, 100, "#F5F5F5"),
            Cell(1, 2, 4, 4, ClockDataType.Generic, 100, Gold),
            Cell(3, 4, 4, 4, ClockDataType.Sponsor, 100, "#A9A9B3"),
            Cell(5, 6, 4, 4, ClockDataType.MatchNameFooter, 100, "#F5F5F5"),
        },
    };

    /// <summary>
    /// The manager cells sit in the bottom corners on either side of CountdownTitle.
    /// </summary>
    private static ClockLayout ScoreFocusLayout() => new()
    {
        Name = "Score focus",
        IsTemplate = true,
        Cells =
        {
            Cell(1, 6, 1, 1, ClockDataType.MatchNameHeader, 100, Gold),
            Cell(1, 2, 2, 3, ClockDataType.Score, 150, "#F5F5F5"),
            Cell(3, 4, 2, 2, ClockDataType.HomeTeam, 100, Gold),
            Cell(3, 4, 3, 3, ClockDataType.AwayTeam, 100, Gold),
            Cell(5, 6, 2, 2, ClockDataType.Generic, 100, Gold),
            Cell(5, 6, 3, 3, ClockDataType.CountdownDays, 100, Gold),
            Cell(1, 2, 4, 4, ClockDataType.ManagerHome, 100, Gold),
            Cell(3, 4, 4, 4, ClockDataType.CountdownTitle, 100, "#F5F5F5"),
            Cell(5, 6, 4, 4, ClockDataType.ManagerAway, 100, Gold),
        },
    };

    private static ClockLayout PostMatchLayout() => new()
    {
        Name = "Post-match",
        IsTemplate = true,
        Cells =
        {
            new()
            {
                // Object initialisers are used instead of Cell so that ShowLabel is set to false
                // explicitly. The score fills rows 1 to 2 and the text cell fills rows 3 to 4.
                ColStart = 1, ColEnd = 6, RowStart = 1, RowEnd = 2,
                DataType = ClockDataType.Score, FontSizePercent = 200, ForegroundHex = "#F5F5F5",
                ShowLabel = false,
            },
            new()
            {
                ColStart = 1, ColEnd = 6, RowStart = 3, RowEnd = 4,
                DataType = ClockDataType.AlnoRiaFamilyText, FontSizePercent = 100, ForegroundHex = Gold,
                ShowLabel = false,
            },
        },
    };

    /// <summary>
    /// Column 1 and column 6 hold single-column cells beside a score spanning columns 2 to 5;
    /// MatchdayKeywords covers rows 1 to 2 of column 1 and is made bold by ApplyDefaultDisplay.
    /// </summary>
    private static ClockLayout ScoreStripLayout() => new()
    {
        Name = "Score strip",
        IsTemplate = true,
        Cells =
        {
            Cell(1, 1, 1, 2, ClockDataType.MatchdayKeywords, 130, "#F5F5F5"),
            Cell(2, 5, 1, 1, ClockDataType.HomeTeam, 100, Gold),
            Cell(6, 6, 1, 1, ClockDataType.AgeCategory, 100, Gold),
            Cell(2, 5, 2, 3, ClockDataType.Score, 180, "#F5F5F5"),
            Cell(6, 6, 2, 3, ClockDataType.Generic, 100, Gold),
            Cell(1, 1, 3, 3, ClockDataType.GameStarts, 100, Gold),
            Cell(1, 2, 4, 4, ClockDataType.AwayTeam, 100, Gold),
            Cell(3, 4, 4, 4, ClockDataType.Sponsor, 100, "#A9A9B3"),
            Cell(5, 5, 4, 4, ClockDataType.CountdownDays, 100, Gold),
            Cell(6, 6, 4, 4, ClockDataType.KickOff, 100, "#F5F5F5"),
        },
    };
}
