// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

namespace QuestPDF.Helpers;

/// <summary>Well-known font family names.</summary>
public static class Fonts
{
    /// <summary>The Consolas monospace family. Where it is not installed, another monospace family is used.</summary>
    public const string Consolas = "Consolas";
}
