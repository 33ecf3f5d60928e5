// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

using PdfSharp.Drawing;
using PdfSharp.Pdf;
using QuestPDF.Infrastructure;

namespace QuestPDF.Layout;

/// <summary>What elements measure and draw with: the current page's graphics, the page's default text style and a font cache.</summary>
internal sealed class Canvas(TextStyle defaultStyle)
{
    private readonly Dictionary<(string Family, double Size, bool Bold), XFont> _fonts = new();

    /// <summary>The graphics of the page being laid out.</summary>
    public XGraphics Graphics { get; set; } = null!;

    /// <summary>The built-in default with the page's default style laid over it.</summary>
    public TextStyle DefaultStyle { get; } = TextStyle.Default.Overlay(defaultStyle);

    public XFont Font(TextStyle style)
    {
        var key = (style.Family!, style.Size!.Value, style.IsBold!.Value);
        if (!_fonts.TryGetValue(key, out var font))
        {
            var options = new XPdfFontOptions(PdfFontEncoding.Unicode);
            font = new XFont(key.Item1, key.Item2, key.Item3 ? XFontStyleEx.Bold : XFontStyleEx.Regular, options);
            _fonts[key] = font;
        }
        return font;
    }
}
