// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

using System.Globalization;
using PdfSharp.Drawing;

namespace QuestPDF.Layout;

/// <summary>Parses colours written as hex strings: #RRGGBB.</summary>
internal static class HexColor
{
    public static XColor Parse(string value)
    {
        ArgumentNullException.ThrowIfNull(value);
        var hex = value.StartsWith('#') ? value[1..] : value;
        if (hex.Length != 6 || !uint.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out var rgb))
            throw new ArgumentException($"'{value}' is not a hex colour such as #RRGGBB.", nameof(value));
        return XColor.FromArgb(255, (int)(rgb >> 16), (int)((rgb >> 8) & 0xFF), (int)(rgb & 0xFF));
    }
}
