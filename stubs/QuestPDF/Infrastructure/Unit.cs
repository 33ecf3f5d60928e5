// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

namespace QuestPDF.Infrastructure;

/// <summary>Length units accepted by page settings.</summary>
public enum Unit
{
    /// <summary>One centimetre, 72 / 2.54 points.</summary>
    Centimetre,
}

/// <summary>Converts <see cref="Unit"/> values to PDF points.</summary>
internal static class UnitConversion
{
    /// <summary>Returns <paramref name="value"/>, given in <paramref name="unit"/>, in points.</summary>
    public static double ToPoints(float value, Unit unit) => unit switch
    {
        Unit.Centimetre => value * 72.0 / 2.54,
        _ => throw new ArgumentOutOfRangeException(nameof(unit), unit, "Unknown unit."),
    };
}
