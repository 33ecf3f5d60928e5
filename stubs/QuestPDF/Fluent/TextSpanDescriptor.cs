// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

using QuestPDF.Layout;

namespace QuestPDF.Fluent;

/// <summary>Sets the style of a text placed with <c>Text(string)</c>; each call changes that text.</summary>
public sealed class TextSpanDescriptor
{
    private readonly TextElement _text;

    internal TextSpanDescriptor(TextElement text) => _text = text;

    /// <summary>Sets the font size in points.</summary>
    public TextSpanDescriptor FontSize(float size)
    {
        _text.Style = _text.Style.FontSize(size);
        return this;
    }

    /// <summary>Sets the colour, a hex string such as <c>#FFD700</c>.</summary>
    public TextSpanDescriptor FontColor(string color)
    {
        _text.Style = _text.Style.FontColor(color);
        return this;
    }

    /// <summary>Makes the text bold.</summary>
    public TextSpanDescriptor Bold()
    {
        _text.Style = _text.Style.Bold();
        return this;
    }
}
