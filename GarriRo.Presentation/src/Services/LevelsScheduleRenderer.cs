/*
 * Builds a self-updating blind-structure table for one clock layout cell. Create wires the host
 * Grid's Loaded, Unloaded and SizeChanged events to Render, and all of them share one captured
 * rows list, so a resize redraws whatever schedule was last received. Render throws away the
 * previous children and rebuilds the header and a window of rows each time, sized from the cell
 * height. The host's Tag carries the number of the last rendered current level from one Render to
 * the next, so only a real level change fades the current row in.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GarriRo.Domain.Entities;
using GarriRo.Presentation.ViewModels;

namespace GarriRo.Presentation.Services;

/// <summary>
/// Renders the blind structure as a table of rounds. The current level is highlighted in
/// gold (breaks in teal) and past levels are faded. The table keeps a few played rounds
/// above the current one and fills the rest of the cell with the following rounds. It
/// follows the bound display view model and re-renders on size or schedule changes;
/// outside such a DataContext it paints a sample ladder.
/// </summary>
internal static class LevelsScheduleRenderer
{
    /// <summary>
    /// Gold marks the current level, LabelGold the header labels and rule, Muted the ante and time
    /// of non-current rows, and BreakTeal every part of a break row.
    /// </summary>
    private static readonly Color Gold = Color.FromRgb(255, 215, 0);
    private static readonly Color LabelGold = Color.FromRgb(197, 160, 89);
    private static readonly Color Muted = Color.FromRgb(154, 154, 154);
    private static readonly Color BreakTeal = Color.FromRgb(94, 196, 182);

    /// <summary>Played rounds kept visible above the current one.</summary>
    private const int PlayedLevelsShown = 2;

    public static FrameworkElement Create(ClockLayoutCell cell, Func<string> language)
    {
        // The host is the returned element; every later Render clears and refills its Children.
        var host = new Grid { Margin = new Thickness(16, 8, 16, 8), ClipToBounds = true };
        var style = Style.From(cell);
        IReadOnlyList<LevelScheduleRow> rows = [];

        // The language delegate is called on each render, so a language switch shows up on the
        // next resize or schedule change.
        host.SizeChanged += (_, _) => Render(host, rows, host.ActualHeight, style, language());

        ClockDisplayViewModel? vm = null;
        PropertyChangedEventHandler? handler = null;
        host.Loaded += (_, _) =>
        {
            // Loaded can fire again while the handler is still attached; this guard stops a second
            // subscription. Unloaded clears vm, so the next Loaded reads DataContext again and
            // resubscribes.
            if (vm is not null) return;
            vm = host.DataContext as ClockDisplayViewModel;
            if (vm is null)
            {
                rows = Sample();
                Render(host, rows, host.ActualHeight, style, language());
                return;
            }

            // The handler captures this non-null copy because Unloaded sets vm back to null.
            var bound = vm;
            handler = (_, args) =>
            {
                if (args.PropertyName != nameof(ClockDisplayViewModel.LevelsSchedule)) return;
                // The redraw is posted to the host's dispatcher, so it runs on the UI thread
                // whichever thread raised the event.
                host.Dispatcher.BeginInvoke(() =>
                {
                    rows = bound.LevelsSchedule;
                    Render(host, rows, host.ActualHeight, style, language());
                });
            };
            bound.PropertyChanged += handler;
            rows = bound.LevelsSchedule;
            Render(host, rows, host.ActualHeight, style, language());
        };
        host.Unloaded += (_, _) =>
        {
            // Detaching here keeps the view model from holding on to an unloaded host.
            if (vm is not null && handler is not null) vm.PropertyChanged -= handler;
            vm = null;
            handler = null;
        };
        return host;
    }

    /// <summary>
    /// The resolved typography and colors of a cell, used by the structure renderer.
    /// </summary>
    internal sealed record Style(FontFamily Font, Color Text, int SizePercent, int? SizePoints)
    {
        public static Style From(ClockLayoutCell cell)
        {
            FontFamily font;
            // Any failure to build the family falls back to plain Segoe UI.
            try { font = new FontFamily(string.IsNullOrWhiteSpace(cell.FontFamily) ? "Segoe UI Variable, Segoe UI" : cell.FontFamily); }
            catch { font = new FontFamily("Segoe UI"); }
            Color text;
            // Any failure to parse ForegroundHex falls back to near-white.
            try { text = (Color)ColorConverter.ConvertFromString(cell.ForegroundHex); }
            catch { text = Color.FromRgb(245, 245, 245); }
            return new Style(font, text, cell.FontSizePercent, cell.FontSizePoints);
        }
    }


    /// <summary>
    /// Number of row slots the cell height is divided into when the glyph size is derived
    /// from the height.
    /// </summary>
    private const double RowsPerCell = 9.5;

    private const double RowHeightRatio = 1.9; // row height relative to the glyph size

    /// <summary>Scale of the current round's row and text relative to the other rows.</summary>
    private const double CurrentScale = 1.35;

    private const double PastOpacity = 0.32;

    /// <summary>Maximum table width, in multiples of the glyph size.</summary>
    private const double TableWidthInEm = 36;

    internal static void Render(Panel host, IReadOnlyList<LevelScheduleRow> rows, double height, Style style, string language)
    {
        // This is read before Clear because it holds the current level number from the previous
        // render, or int.MinValue if none.
        var animatedNumber = host.Tag is int t ? t : int.MinValue;
        host.Children.Clear();
        // Before layout the height is zero, so the host stays empty until SizeChanged renders it
        // again.
        if (height <= 0) return;

        // Per-cell size override beats the derived size entirely; otherwise the size is the
        // height-driven row height scaled by the percentage, with a floor of 9.
        double glyphSize;
        if (style.SizePoints is { } points && points > 0)
        {
            glyphSize = points;
        }
        else
        {
            // Example: a 380 px cell at 100 percent gives 380 / 9.5 / 1.9 = about 21.05 pt. At 250
            // percent the value is clamped to 200, which doubles it.
            var percent = Math.Clamp(style.SizePercent, 50, 200);
            glyphSize = height / RowsPerCell / RowHeightRatio * percent / 100.0;
        }

        var fontSize = Math.Max(9, glyphSize);
        // With the 21.05 pt font above, each normal row is 40 px tall.
        var rowHeight = fontSize * RowHeightRatio;

        var tableHost = new StackPanel
        {
            VerticalAlignment = VerticalAlignment.Top,
            HorizontalAlignment = HorizontalAlignment.Center,
            Width = host.ActualWidth > 0 ? Math.Min(host.ActualWidth, fontSize * TableWidthInEm) : double.NaN,
        };
        host.Children.Add(tableHost);
        // Any language value other than exactly "en" selects the French labels.
        var fr = language != "en";

        if (rows.Count == 0)
        {
            tableHost.Children.Add(Text(
                fr ? "Aucune structure de blinds chargée" : "No blind structure loaded",
                style, fontSize, Muted, FontWeights.Normal, HorizontalAlignment.Center, italic: true));
            return;
        }

        var currentIndex = IndexOf(rows, LevelScheduleState.Current);
        var headerHeight = fontSize * 0.8 * 2.1;
        // The current row is 35 percent taller and has a quarter-em margin above and below. This
        // reserve covers both, so the rows that fit are counted at normal height.
        var currentRowReserve = currentIndex >= 0 ? rowHeight * (CurrentScale - 1.0) + fontSize * 0.5 : 0;
        var statsHeight = fontSize * 0.8;
        // Worked: at height 380 the header takes 35.4 px, the reserve 24.5 px and the stats 16.8
        // px, so (380 - 76.7) / 40 = 7.58 rows fit, truncated to 7. At least one row is always
        // shown.
        var visibleRows = Math.Max(1,
            (int)((height - headerHeight - currentRowReserve - statsHeight) / rowHeight));

        // With no current row the window starts at the top; otherwise up to two played rows stay
        // above the current one.
        var start = currentIndex < 0 ? 0 : currentIndex - Math.Min(PlayedLevelsShown, currentIndex);
        var end = Math.Min(rows.Count, start + visibleRows);
        // Near the end the window moves up to stay full. With 11 rows, current index 9 and 7
        // visible, start 7 gives end 11, then start becomes 4, so rows 4 to 10 are shown.
        start = Math.Max(0, Math.Min(start, end - visibleRows));

        tableHost.Children.Add(Header(style, fontSize, fr));
        for (var i = start; i < end; i++)
        {
            var row = rows[i];
            var animate = row.State == LevelScheduleState.Current && row.Number != animatedNumber;
            tableHost.Children.Add(Row(row, style, fontSize, rowHeight, fr, animate));
        }

        // The Tag is set after the rows are built, so animate above compared against the previous
        // render's level.
        host.Tag = currentIndex >= 0 ? rows[currentIndex].Number : int.MinValue;
    }

    private static int IndexOf(IReadOnlyList<LevelScheduleRow> rows, LevelScheduleState state)
    {
        for (var i = 0; i < rows.Count; i++)
            if (rows[i].State == state) return i;
        return -1;
    }

    private static Grid Columns()
    {
        var grid = new Grid();
        // The header and the rows build from this same helper, so their four star columns line up.
        // The blinds column gets 2.6 of 6.2 parts, about 42 percent of the width.
        double[] proportions = [1.1, 2.6, 1.4, 1.1];
        foreach (var proportion in proportions)
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(proportion, GridUnitType.Star) });
        return grid;
    }

    private static FrameworkElement Header(Style style, double fontSize, bool fr)
    {
        var grid = Columns();
        string[] labels = fr ? ["NIVEAU", "BLINDS", "ANTE", "DURÉE"] : ["LEVEL", "BLINDS", "ANTE", "TIME"];
        for (var i = 0; i < labels.Length; i++)
        {
            var cell = Text(labels[i], style, fontSize * 0.8, LabelGold, FontWeights.SemiBold, HorizontalAlignment.Center);
            Grid.SetColumn(cell, i);
            grid.Children.Add(cell);
        }

        // The underline uses LabelGold at alpha 102, about 40 percent opacity.
        return new Border
        {
            Child = grid,
            Padding = new Thickness(fontSize * 0.6, fontSize * 0.25, fontSize * 0.6, fontSize * 0.45),
            BorderBrush = new SolidColorBrush(Color.FromArgb(102, LabelGold.R, LabelGold.G, LabelGold.B)),
            BorderThickness = new Thickness(0, 0, 0, 1),
            Margin = new Thickness(0, 0, 0, fontSize * 0.25),
        };
    }

    private static FrameworkElement Row(LevelScheduleRow row, Style style, double fontSize, double rowHeight, bool fr, bool animate)
    {
        var isCurrent = row.State == LevelScheduleState.Current;
        var size = isCurrent ? fontSize * CurrentScale : fontSize;
        var weight = isCurrent ? FontWeights.Bold : FontWeights.Normal;
        var accent = row.IsBreak ? BreakTeal : Gold;
        // Blinds are gold on the current row and plain text elsewhere; breaks are teal throughout.
        var primary = row.IsBreak ? BreakTeal : isCurrent ? Gold : style.Text;
        var secondary = row.IsBreak ? BreakTeal : isCurrent ? style.Text : Muted;

        var grid = Columns();
        var duration = fr ? $"{row.DurationMinutes} min" : $"{row.DurationMinutes} min";

        if (row.IsBreak)
        {
            // A break has no number, blinds or ante, so its label spans the first three columns
            // and only the duration takes the fourth.
            var label = Text(fr ? "PAUSE" : "BREAK", style, size, BreakTeal,
                isCurrent ? FontWeights.Bold : FontWeights.SemiBold, HorizontalAlignment.Center);
            Grid.SetColumn(label, 0);
            Grid.SetColumnSpan(label, 3);
            grid.Children.Add(label);
            Cell(3, duration, BreakTeal, weight, false);
        }
        else
        {
            Cell(0, row.Number.ToString(), isCurrent ? Gold : secondary, isCurrent ? FontWeights.Bold : FontWeights.SemiBold, false);
            Cell(1, row.Blinds, primary, isCurrent ? FontWeights.Bold : FontWeights.SemiBold, false);
            Cell(2, row.Ante, secondary, weight, false);
            Cell(3, duration, secondary, weight, false);
        }

        // A current row is rowHeight times 1.35 tall. Together with its margins this matches
        // currentRowReserve in Render.
        var cell = new Border
        {
            Child = grid,
            Height = isCurrent ? rowHeight * CurrentScale : rowHeight,
            Padding = new Thickness(fontSize * 0.6, 0, fontSize * 0.6, 0),
            Opacity = row.State == LevelScheduleState.Past ? PastOpacity : 1.0,
        };

        if (isCurrent)
        {
            // Angle 0 gives a left-to-right fade of the accent from alpha 64 to 16 behind the
            // current row.
            cell.Background = new LinearGradientBrush(
                Color.FromArgb(64, accent.R, accent.G, accent.B),
                Color.FromArgb(16, accent.R, accent.G, accent.B), 0);
            cell.BorderBrush = new SolidColorBrush(accent);
            // A thick left accent bar with a 3 px minimum, about 3.8 px at a 21 pt font.
            cell.BorderThickness = new Thickness(Math.Max(3, fontSize * 0.18), 0, 0, 0);
            cell.CornerRadius = new CornerRadius(4);
            cell.Margin = new Thickness(0, fontSize * 0.25, 0, fontSize * 0.25);
            if (animate) // level just advanced: settle in instead of snapping
            {
                // The fade starts from 0.25 and runs for 600 ms. It replaces the row's base
                // Opacity only for this current row, which is never faded as a past row.
                cell.BeginAnimation(UIElement.OpacityProperty, new System.Windows.Media.Animation.DoubleAnimation(0.25, 1.0, TimeSpan.FromMilliseconds(600)) { EasingFunction = new System.Windows.Media.Animation.QuadraticEase() });
            }
        }
        else
        {
            // Other rows get a faint divider line.
            cell.BorderBrush = new SolidColorBrush(Color.FromArgb(31, 255, 255, 255));
            cell.BorderThickness = new Thickness(0, 0, 0, 1);
        }

        // The local function captures size and grid from the enclosing Row call, so every cell of
        // a row shares one scaled font size.
        void Cell(int column, string text, Color color, FontWeight w, bool italic = false)
        {
            var block = Text(text, style, size, color, w, HorizontalAlignment.Center, italic);
            Grid.SetColumn(block, column);
            grid.Children.Add(block);
        }

        return cell;
    }

    private static TextBlock Text(string text, Style style, double size, Color color, FontWeight weight, HorizontalAlignment align, bool italic = false)
    {
        var block = new TextBlock
        {
            Text = text,
            FontFamily = style.Font,
            FontSize = size,
            FontWeight = weight,
            FontStyle = italic ? FontStyles.Italic : FontStyles.Normal,
            Foreground = new SolidColorBrush(color),
            HorizontalAlignment = align,
            VerticalAlignment = VerticalAlignment.Center,
            TextTrimming = TextTrimming.CharacterEllipsis,
        };
        // Tabular numerals give digits equal widths, so numbers in a column line up as levels
        // change. CharacterEllipsis trims text that overflows narrow columns.
        System.Windows.Documents.Typography.SetNumeralAlignment(block,
            System.Windows.FontNumeralAlignment.Tabular);
        return block;
    }

    /// <summary>Sample ladder with a break, shown when no live structure is bound.</summary>
    internal static IReadOnlyList<LevelScheduleRow> Sample()
    {
        List<BlindLevel> levels = [];
        var number = 1;
        (int S, int B, int A)[] ladder =
        [
            (25, 50, 0), (50, 100, 0), (75, 150, 150), (100, 200, 200), (150, 300, 300),
            (200, 400, 400), (300, 600, 600), (400, 800, 800), (500, 1000, 1000), (700, 1400, 1400),
        ];
        // The break is inserted after the fourth level with LevelNumber 0, and number is not
        // incremented for it, so level numbering runs 1 to 10 without a gap.
        for (var i = 0; i < ladder.Length; i++)
        {
            levels.Add(new BlindLevel { LevelNumber = number++, SmallBlind = ladder[i].S, BigBlind = ladder[i].B, BBAnte = ladder[i].A, DurationMinutes = 15 });
            if (i == 3) levels.Add(new BlindLevel { LevelNumber = 0, IsBreak = true, DurationMinutes = 10 });
        }
        // Index 5 of this list is level 5, just after the break at index 4.
        return ClockDisplayViewModel.BuildLevelsSchedule(levels, currentIndex: 5);
    }
}
