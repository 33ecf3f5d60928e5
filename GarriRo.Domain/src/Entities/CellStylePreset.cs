/*
 * Defines a named, reusable set of cell text and border styling: font size and family, bold and
 * italic, colours as hex strings, horizontal and vertical alignment, and per-side border widths in
 * pixels. Font size, font family and label fields are nullable and start unset, while text
 * defaults to black and centred both ways.
 */
using GarriRo.Domain.Enums;

namespace GarriRo.Domain.Entities;

public class CellStylePreset
{
    public int Id { get; set; }
    public string Name { get; set; } = string.Empty;
    public int? FontSizePoints { get; set; }
    public string? FontFamily { get; set; }
    public bool Bold { get; set; }
    public bool Italic { get; set; }
    public string ForegroundHex { get; set; } = "#000000";
    public CellTextAlignment Alignment { get; set; } = CellTextAlignment.Center;
    public CellVerticalAlignment VerticalAlign { get; set; } = CellVerticalAlignment.Center;
    public string? LabelForegroundHex { get; set; }
    public int? LabelFontSizePoints { get; set; }
    public string? BorderColorHex { get; set; }
    public int BorderTopPx { get; set; }
    public int BorderRightPx { get; set; }
    public int BorderBottomPx { get; set; }
    public int BorderLeftPx { get; set; }
    public DateTime CreatedAt { get; set; } = DateTime.UtcNow;
    public DateTime UpdatedAt { get; set; } = DateTime.UtcNow;
}
