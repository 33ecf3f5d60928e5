// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

using PdfSharp.Drawing;
using QuestPDF.Layout;

namespace QuestPDF.Infrastructure;

/// <summary>
/// An immutable set of text properties. Unset properties are taken from the style underneath
/// (the page's default style, then the built-in default).
/// </summary>
public sealed class TextStyle
{
    internal TextStyle()
    {
    }

    /// <summary>The style with nothing set.</summary>
    internal static TextStyle Empty { get; } = new();

    /// <summary>The built-in default: 12 pt black regular text in the default family.</summary>
    internal static TextStyle Default { get; } = new()
    {
        Family = SystemFontResolver.DefaultFamily,
        Size = 12,
        Color = XColors.Black,
        IsBold = false,
    };

    internal string? Family { get; init; }
    internal double? Size { get; init; }
    internal XColor? Color { get; init; }
    internal bool? IsBold { get; init; }

    /// <summary>Returns a copy with the given font family.</summary>
    public TextStyle FontFamily(string family) => With(family: family ?? throw new ArgumentNullException(nameof(family)));

    /// <summary>Returns a copy with the given colour, a hex string such as <c>#F5F5F5</c>.</summary>
    public TextStyle FontColor(string color) => With(color: HexColor.Parse(color));

    /// <summary>Returns a copy with the given font size in points.</summary>
    public TextStyle FontSize(float size) =>
        size > 0 ? With(size: size) : throw new ArgumentOutOfRangeException(nameof(size), size, "Font size must be positive.");

    /// <summary>Returns a copy that is bold.</summary>
    internal TextStyle Bold() => With(bold: true);

    /// <summary>Returns this style with every property that <paramref name="top"/> sets taken from it.</summary>
    internal TextStyle Overlay(TextStyle top) => new()
    {
        Family = top.Family ?? Family,
        Size = top.Size ?? Size,
        Color = top.Color ?? Color,
        IsBold = top.IsBold ?? IsBold,
    };

    private TextStyle With(string? family = null, double? size = null, XColor? color = null, bool? bold = null) => new()
    {
        Family = family ?? Family,
        Size = size ?? Size,
        Color = color ?? Color,
        IsBold = bold ?? IsBold,
    };
}
