// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

using PdfSharp.Drawing;

namespace QuestPDF.Layout;

/// <summary>
/// A grid: cells fill the columns left to right, then start a new row. A row is as tall as its
/// tallest cell and every cell is given that height. Rows are not split: a row that does not fit
/// moves whole to the next page.
/// </summary>
internal sealed class TableElement : Element
{
    private int _nextRow;

    public List<Track> Columns { get; } = [];

    public List<Container> Cells { get; } = [];

    public override SpacePlan Measure(Canvas canvas, double width, double height) => Layout(canvas, width, height, null);

    public override void Draw(Canvas canvas, XRect area) => Layout(canvas, area.Width, area.Height, area);

    public override void Reset()
    {
        _nextRow = 0;
        Cells.ForEach(c => c.Reset());
    }

    private SpacePlan Layout(Canvas canvas, double width, double height, XRect? area)
    {
        if (Cells.Count == 0)
            return SpacePlan.Full(0, 0);
        if (Columns.Count == 0)
            throw new InvalidOperationException("A table with cells needs its columns defined (ColumnsDefinition).");

        var widths = Track.Widths(Columns, width);
        var usedWidth = Track.Used(Columns, width);
        var rowCount = (Cells.Count + Columns.Count - 1) / Columns.Count;
        var first = _nextRow;
        double used = 0;
        var row = first;
        for (; row < rowCount; row++)
        {
            var cells = Enumerable.Range(row * Columns.Count, Columns.Count).Where(i => i < Cells.Count).ToList();
            var available = Math.Max(0, height - used);
            double rowHeight = 0;
            var fits = true;
            foreach (var index in cells)
            {
                var plan = Cells[index].Measure(canvas, widths[index % Columns.Count], available);
                if (plan.Kind != SpacePlanKind.Full) { fits = false; break; }
                rowHeight = Math.Max(rowHeight, plan.Height);
            }
            if (!fits || used + rowHeight > height + Tolerance)
                break;

            if (area is { } a)
            {
                var x = a.X;
                for (var column = 0; column < Columns.Count; column++)
                {
                    var index = row * Columns.Count + column;
                    if (index < Cells.Count)
                        Cells[index].Draw(canvas, new XRect(x, a.Y + used, widths[column], rowHeight));
                    x += widths[column];
                }
                _nextRow = row + 1;
            }
            used += rowHeight;
        }

        if (row == rowCount)
            return SpacePlan.Full(usedWidth, used);
        return row == first ? SpacePlan.Wrap : SpacePlan.Partial(usedWidth, used);
    }
}
