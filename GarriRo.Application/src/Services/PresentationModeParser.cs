/*
 * Converts stored setting strings into view-mode enums, falling back to GraphicalClassic or
 * Standard when the text is missing or is not a defined member name.
 */
namespace GarriRo.Application.Services;

public static class PresentationModeParser
{
    public const TableViewMode DefaultTableMode = TableViewMode.GraphicalClassic;
    public const StatisticsViewMode DefaultStatisticsMode = StatisticsViewMode.Standard;

    public static TableViewMode ParseTableMode(string? stored)
        => TryParseMode(stored, out TableViewMode mode) ? mode : TableViewMode.GraphicalClassic;

    public static StatisticsViewMode ParseStatisticsMode(string? stored)
        => TryParseMode(stored, out StatisticsViewMode mode) ? mode : StatisticsViewMode.Standard;

    private static bool TryParseMode<TEnum>(string? stored, out TEnum mode) where TEnum : struct, Enum
    {
        mode = default;
        if (string.IsNullOrWhiteSpace(stored))
        {
            return false;
        }

        string trimmed = stored.Trim();
        // Rejects numeric text, since Enum.TryParse would otherwise accept values such as "3" or
        // "-1" as modes.
        if (trimmed.Length > 0 && (char.IsDigit(trimmed[0]) || trimmed[0] == '-'))
        {
            return false;
        }

        // The name match ignores case, and IsDefined refuses parsed values, such as comma-joined
        // names, that do not map to a defined member.
        return Enum.TryParse(trimmed, true, out mode) && Enum.IsDefined(mode);
    }
}
