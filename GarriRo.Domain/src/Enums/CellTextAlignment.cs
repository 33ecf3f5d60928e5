namespace GarriRo.Domain.Enums;

/// <summary>
/// Defines horizontal text alignment within a clock area cell.
/// </summary>
public enum CellTextAlignment
{
    /// <summary>
    /// Values are explicit, so reordering members does not change stored numbers.
    /// </summary>
    Left = 0,
    Center = 1,
    Right = 2
}
