// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

using PdfSharp.Drawing;
using QuestPDF.Infrastructure;

namespace QuestPDF.Layout;

/// <summary>
/// A block of text in one style, wrapped at spaces to the available width (a word longer than the
/// width is broken between characters). The block is not split across pages.
/// </summary>
internal sealed class TextElement(string text) : Element
{
    private (double Width, List<string> Lines, double Widest)? _cache;

    /// <summary>The properties set on this text; the rest come from the page's default style.</summary>
    public TextStyle Style { get; set; } = TextStyle.Empty;

    public override SpacePlan Measure(Canvas canvas, double width, double height)
    {
        var (font, lines, widest) = Lines(canvas, width);
        var total = lines.Count * font.GetHeight();
        return total > height + Tolerance ? SpacePlan.Wrap : SpacePlan.Full(widest, total);
    }

    public override void Draw(Canvas canvas, XRect area)
    {
        var (font, lines, _) = Lines(canvas, area.Width);
        var style = canvas.DefaultStyle.Overlay(Style);
        var brush = new XSolidBrush(style.Color!.Value);
        var y = area.Y;
        foreach (var line in lines)
        {
            canvas.Graphics.DrawString(line, font, brush, area.X, y, XStringFormats.TopLeft);
            y += font.GetHeight();
        }
    }

    private (XFont Font, List<string> Lines, double Widest) Lines(Canvas canvas, double width)
    {
        var font = canvas.Font(canvas.DefaultStyle.Overlay(Style));
        if (_cache is { } c && Math.Abs(c.Width - width) < 1e-9)
            return (font, c.Lines, c.Widest);

        double Measure(string s) => s.Length == 0 ? 0 : canvas.Graphics.MeasureString(s, font).Width;
        bool Fits(string s) => Measure(s) <= width + Tolerance;

        var lines = new List<string>();
        foreach (var paragraph in text.Replace("\r\n", "\n").Split('\n'))
        {
            var current = "";
            foreach (var word in paragraph.Split(' '))
            {
                var candidate = current.Length == 0 ? word : current + " " + word;
                if (Fits(candidate))
                {
                    current = candidate;
                    continue;
                }
                if (current.Length > 0)
                    lines.Add(current);
                current = word;
                while (current.Length > 1 && !Fits(current))
                {
                    var take = current.Length - 1;
                    while (take > 1 && !Fits(current[..take]))
                        take--;
                    lines.Add(current[..take]);
                    current = current[take..];
                }
            }
            lines.Add(current);
        }

        var widest = lines.Count == 0 ? 0 : lines.Max(Measure);
        _cache = (width, lines, widest);
        return (font, lines, widest);
    }
}
