// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

using PdfSharp.Drawing;
using PdfSharp.Pdf;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using QuestPDF.Layout;

namespace QuestPDF.Fluent;

/// <summary>
/// Describes a set of pages: size, margin, colour, default text style, and the header, content and
/// footer. The header and footer repeat on every page; the content flows over as many pages as it
/// needs.
/// </summary>
public sealed class PageDescriptor
{
    private PageSize _size = PageSizes.A4;
    private double _margin;
    private XColor? _color;
    private TextStyle _textStyle = TextStyle.Empty;
    private readonly Container _header = new();
    private readonly Container _content = new();
    private readonly Container _footer = new();

    internal PageDescriptor()
    {
    }

    /// <summary>Sets the page size.</summary>
    public void Size(PageSize size) => _size = size ?? throw new ArgumentNullException(nameof(size));

    /// <summary>Sets the same margin on all four sides.</summary>
    public void Margin(float value, Unit unit) => _margin = UnitConversion.ToPoints(value, unit);

    /// <summary>Fills every page with a colour, a hex string such as <c>#0A0A0A</c>.</summary>
    public void PageColor(string color) => _color = HexColor.Parse(color);

    /// <summary>Sets the text style that all text on these pages starts from.</summary>
    public void DefaultTextStyle(Func<TextStyle, TextStyle> handler) =>
        _textStyle = handler(TextStyle.Empty) ?? throw new InvalidOperationException("The style handler returned null.");

    /// <summary>The area at the top of every page.</summary>
    public IContainer Header() => _header;

    /// <summary>The main area, between header and footer, continued over further pages as needed.</summary>
    public IContainer Content() => _content;

    /// <summary>The area at the bottom of every page.</summary>
    public IContainer Footer() => _footer;

    /// <summary>Adds as many pages to <paramref name="pdf"/> as the content needs and draws them.</summary>
    internal void Render(PdfDocument pdf)
    {
        var canvas = new Canvas(_textStyle);
        var width = _size.Width - 2 * _margin;
        var height = _size.Height - 2 * _margin;
        if (width <= 0 || height <= 0)
            throw new InvalidOperationException("The margins leave no room on the page.");

        while (true)
        {
            var page = pdf.AddPage();
            page.Width = XUnit.FromPoint(_size.Width);
            page.Height = XUnit.FromPoint(_size.Height);
            using var graphics = XGraphics.FromPdfPage(page);
            canvas.Graphics = graphics;
            if (_color is { } color)
                graphics.DrawRectangle(new XSolidBrush(color), 0, 0, _size.Width, _size.Height);

            var header = _header.Measure(canvas, width, height);
            var footer = header.IsWrap ? SpacePlan.Wrap : _footer.Measure(canvas, width, height - header.Height);
            if (header.Kind != SpacePlanKind.Full || footer.Kind != SpacePlanKind.Full)
                throw new InvalidOperationException("The page header and footer do not fit on the page.");

            var contentHeight = height - header.Height - footer.Height;
            var content = _content.Measure(canvas, width, contentHeight);
            if (content.IsWrap)
                throw new InvalidOperationException(
                    "The content cannot be laid out: an element does not fit even on an empty page.");

            _header.Draw(canvas, new XRect(_margin, _margin, width, header.Height));
            _header.Reset();
            _content.Draw(canvas, new XRect(_margin, _margin + header.Height, width, content.Height));
            _footer.Draw(canvas, new XRect(_margin, _size.Height - _margin - footer.Height, width, footer.Height));
            _footer.Reset();

            if (content.Kind == SpacePlanKind.Full)
                return;
        }
    }
}
