// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

using System.Globalization;
using PdfSharp.Drawing;

namespace QuestPDF.Layout;

/// <summary>Parses colours written as hex strings: #RGB, #ARGB, #RRGGBB or #AARRGGBB.</summary>
internal static class HexColor
{
    public static XColor Parse(string value)
    {
        ArgumentNullException.ThrowIfNull(value);
        var hex = value.StartsWith('#') ? value[1..] : value;
        if (hex.Length is 3 or 4)
            hex = string.Concat(hex.Select(c => new string(c, 2)));
        if (hex.Length == 6)
            hex = "FF" + hex;
        if (hex.Length != 8 || !uint.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out var argb))
            throw new ArgumentException($"'{value}' is not a hex colour such as #RRGGBB.", nameof(value));
        return XColor.FromArgb((int)(argb >> 24), (int)((argb >> 16) & 0xFF), (int)((argb >> 8) & 0xFF), (int)(argb & 0xFF));
    }
}
