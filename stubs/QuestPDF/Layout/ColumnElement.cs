// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

using PdfSharp.Drawing;

namespace QuestPDF.Layout;

/// <summary>
/// Items stacked top to bottom with spacing between them. Items that do not fit continue on the
/// next page; an item that splits itself (a nested column or table) continues where it stopped.
/// </summary>
internal sealed class ColumnElement : Element
{
    private int _next;

    public double Spacing { get; set; }

    public List<Container> Items { get; } = [];

    public override SpacePlan Measure(Canvas canvas, double width, double height) => Layout(canvas, width, height, null);

    public override void Draw(Canvas canvas, XRect area) => Layout(canvas, area.Width, area.Height, area);

    public override void Reset()
    {
        _next = 0;
        Items.ForEach(i => i.Reset());
    }

    /// <summary>Measures the items that fit and, when <paramref name="area"/> is given, draws them.</summary>
    private SpacePlan Layout(Canvas canvas, double width, double height, XRect? area)
    {
        double used = 0, widest = 0;
        var placed = false;
        for (var i = _next; i < Items.Count; i++)
        {
            var gap = placed ? Spacing : 0;
            var available = height - used - gap;
            if (available < -Tolerance)
                return SpacePlan.Partial(widest, used);

            var plan = Items[i].Measure(canvas, width, Math.Max(0, available));
            if (plan.IsWrap)
                return placed ? SpacePlan.Partial(widest, used) : SpacePlan.Wrap;

            if (area is { } a)
            {
                Items[i].Draw(canvas, new XRect(a.X, a.Y + used + gap, width, plan.Height));
                if (plan.Kind == SpacePlanKind.Full)
                    _next = i + 1;
            }

            used += gap + plan.Height;
            widest = Math.Max(widest, plan.Width);
            placed = true;
            if (plan.Kind == SpacePlanKind.Partial)
                return SpacePlan.Partial(widest, used);
        }
        return SpacePlan.Full(widest, used);
    }
}
