// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

namespace QuestPDF.Infrastructure;

/// <summary>The licence a caller declares through <see cref="Settings.License"/>.</summary>
public enum LicenseType
{
    /// <summary>The free community licence.</summary>
    Community,
}
