namespace GarriRo.Domain.Enums;

/// <summary>
/// Defines vertical alignment within a clock area cell.
/// </summary>
public enum CellVerticalAlignment
{
    /// <summary>
    /// Values are explicit, so reordering members does not change stored numbers.
    /// </summary>
    Top = 0,
    Center = 1,
    Bottom = 2
}
