// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

using PdfSharp.Drawing;

namespace QuestPDF.Layout;

/// <summary>
/// Items side by side, each of a fixed width or a share of the remaining width; the row is as tall
/// as its tallest item and every item is given that height.
/// </summary>
internal sealed class RowElement : Element
{
    private readonly HashSet<int> _done = [];

    public List<(Track Track, Container Slot)> Items { get; } = [];

    public override SpacePlan Measure(Canvas canvas, double width, double height) => Layout(canvas, width, height, null);

    public override void Draw(Canvas canvas, XRect area) => Layout(canvas, area.Width, area.Height, area);

    public override void Reset()
    {
        _done.Clear();
        Items.ForEach(i => i.Slot.Reset());
    }

    private SpacePlan Layout(Canvas canvas, double width, double height, XRect? area)
    {
        var tracks = Items.Select(i => i.Track).ToList();
        var widths = Track.Widths(tracks, width);
        var plans = new SpacePlan[Items.Count];
        double tallest = 0;
        var partial = false;
        for (var i = 0; i < Items.Count; i++)
        {
            if (_done.Contains(i))
                continue;
            plans[i] = Items[i].Slot.Measure(canvas, widths[i], height);
            if (plans[i].IsWrap)
                return SpacePlan.Wrap;
            tallest = Math.Max(tallest, plans[i].Height);
            partial |= plans[i].Kind == SpacePlanKind.Partial;
        }

        if (area is { } a)
        {
            var x = a.X;
            for (var i = 0; i < Items.Count; i++)
            {
                if (!_done.Contains(i))
                {
                    Items[i].Slot.Draw(canvas, new XRect(x, a.Y, widths[i], tallest));
                    if (plans[i].Kind == SpacePlanKind.Full)
                        _done.Add(i);
                }
                x += widths[i];
            }
        }

        var used = Track.Used(tracks, width);
        return partial ? SpacePlan.Partial(used, tallest) : SpacePlan.Full(used, tallest);
    }
}
