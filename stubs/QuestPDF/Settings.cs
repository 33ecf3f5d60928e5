// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

using QuestPDF.Infrastructure;

namespace QuestPDF;

/// <summary>Library-wide settings.</summary>
public static class Settings
{
    /// <summary>
    /// The licence the caller declares. This stand-in only stores the value; it does not check it.
    /// </summary>
    public static LicenseType? License { get; set; }
}
