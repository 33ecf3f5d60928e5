// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

using PdfSharp.Drawing;

namespace QuestPDF.Layout;

/// <summary>
/// Items side by side, each of a fixed width or a share of the remaining width; the row is as tall
/// as its tallest item and every item is given that height.
/// </summary>
internal sealed class RowElement : Element
{
    public List<(Track Track, Container Slot)> Items { get; } = [];

    public override SpacePlan Measure(Canvas canvas, double width, double height) => Layout(canvas, width, height, null);

    public override void Draw(Canvas canvas, XRect area) => Layout(canvas, area.Width, area.Height, area);

    public override void Reset() => Items.ForEach(i => i.Slot.Reset());

    private SpacePlan Layout(Canvas canvas, double width, double height, XRect? area)
    {
        var tracks = Items.Select(i => i.Track).ToList();
        var widths = Track.Widths(tracks, width);
        double tallest = 0;
        for (var i = 0; i < Items.Count; i++)
        {
            var plan = Items[i].Slot.Measure(canvas, widths[i], height);
            if (plan.IsWrap)
                return SpacePlan.Wrap;
            tallest = Math.Max(tallest, plan.Height);
        }

        if (area is { } a)
        {
            var x = a.X;
            for (var i = 0; i < Items.Count; i++)
            {
                Items[i].Slot.Draw(canvas, new XRect(x, a.Y, widths[i], tallest));
                x += widths[i];
            }
        }

        return SpacePlan.Full(Track.Used(tracks, width), tallest);
    }
}
