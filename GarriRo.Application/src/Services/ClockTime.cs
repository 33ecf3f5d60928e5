using System.Globalization;

namespace GarriRo.Application.Services;

/// <summary>
/// Manual time entry for the clock. Kept outside the UI and the clock
/// runtime so the arithmetic and parsing are independently testable and
/// so the UI remains a thin consumer.
/// </summary>
public static class ClockTime
{
    private const long MaximumMinutes = 100000;

    public static string Format(TimeSpan time)
    {
        // Negative time shows as 00 and fractions are truncated, so 90.9 seconds formats as 01 and
        // 30.
        double totalSeconds = time <= TimeSpan.Zero ? 0 : Math.Floor(time.TotalSeconds);
        long totalWhole = (long)totalSeconds;
        // Minutes are not capped at 59, so 3725 seconds gives 62 and 05.
        return $"{totalWhole / 60:00}{CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator}{totalWhole % 60:00}";
    }

    /// <summary>
    /// Reads a minutes/seconds pair into a <see cref="TimeSpan"/>, enforcing
    /// the invariants: non-negative, a sensible maximum, and never exceeding
    /// the currently displayed level.
    /// Empty or whitespace input is treated as zero.
    /// </summary>
    public static ClockTimeError TryRead(string minutes, string seconds, TimeSpan levelDuration, out TimeSpan value)
    {
        value = TimeSpan.Zero;

        if (levelDuration <= TimeSpan.Zero)
        {
            return ClockTimeError.NoLevel;
        }

        if (!TryParseField(minutes, out long minutesValue)
            || !TryParseField(seconds, out long secondsValue))
        {
            return ClockTimeError.Format;
        }

        if (minutesValue < 0 || secondsValue < 0)
        {
            return ClockTimeError.Negative;
        }

        // Seconds must be 0 to 59; 90 seconds has to be entered as 1 minute 30.
        if (secondsValue >= 60 || minutesValue > MaximumMinutes)
        {
            return ClockTimeError.Format;
        }

        // 5 minutes and 30 seconds gives 330 seconds; the minute cap keeps the product far from
        // overflow.
        value = TimeSpan.FromSeconds(minutesValue * 60 + secondsValue);

        return value > levelDuration
            ? ClockTimeError.AboveLevel
            : ClockTimeError.None;
    }

    private static bool TryParseField(string raw, out long value)
    {
        value = 0;
        // The Unicode minus sign is mapped to an ASCII hyphen so a pasted negative is reported as
        // Negative rather than Format.
        string normalized = (raw ?? string.Empty).Trim().Replace('−', '-');
        return normalized.Length == 0 || long.TryParse(normalized, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value);
    }
}
