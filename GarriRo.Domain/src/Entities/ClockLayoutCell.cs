/*
 * Places one data item on a clock layout grid by start and end column and row, each defaulting to
 * 1, and carries that item's text, label, border and timer styling overrides.
 */
using GarriRo.Domain.Enums;

namespace GarriRo.Domain.Entities;

public class ClockLayoutCell
{
    public int Id { get; set; }
    public int ClockLayoutId { get; set; }
    public ClockLayout? Layout { get; set; }
    public int ColStart { get; set; } = 1;
    public int ColEnd { get; set; } = 1;
    public int RowStart { get; set; } = 1;
    public int RowEnd { get; set; } = 1;
    public ClockDataType DataType { get; set; }
    public string? CustomText { get; set; }

    // Per-cell styling overrides
    public int FontSizePercent { get; set; } = 100;
    public int? FontSizePoints { get; set; }
    public string? FontFamily { get; set; }
    public bool Bold { get; set; } = false;
    public bool Italic { get; set; } = false;
    public string ForegroundHex { get; set; } = "#000000";
    public CellTextAlignment Alignment { get; set; } = CellTextAlignment.Center;
    public CellVerticalAlignment VerticalAlign { get; set; } = CellVerticalAlignment.Center;

    // Label behavior
    public bool ShowLabel { get; set; } = true;
    public string? LabelOverride { get; set; }
    public string? LabelForegroundHex { get; set; }
    public int? LabelFontSizePoints { get; set; }

    /// <summary>
    /// Optional link to a CellStylePreset by id; null means no preset is referenced.
    /// </summary>
    public int? CellStylePresetId { get; set; }

    public int TopBountiesCount { get; set; } = 10;

    // Per-cell border overrides
    public string? BorderColorHex { get; set; } = null;
    public int BorderTopPx { get; set; } = 0;
    public int BorderRightPx { get; set; } = 0;
    public int BorderBottomPx { get; set; } = 0;
    public int BorderLeftPx { get; set; } = 0;

    public bool ScrollText { get; set; } = false;

    /// <summary>
    /// DataType and TimerStyle have no initializer, so both start at their enum's zero value.
    /// </summary>
    public ClockTimerStyle TimerStyle { get; set; }
}
