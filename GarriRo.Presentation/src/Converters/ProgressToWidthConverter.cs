/*
 * Scales a 0–100 progress value to a pixel width against MaxWidth; one-way only, since converting
 * back throws.
 */
using System.Windows.Data;

namespace GarriRo.Presentation.Converters;

public class ProgressToWidthConverter : IValueConverter
{
    public double MaxWidth { get; set; } = 1200;

    public object Convert(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
    {
        if (value is double progress)
            return Math.Max(0, Math.Min(100, progress)) / 100.0 * MaxWidth;
        return 0.0;
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
        => throw new NotSupportedException();
}
