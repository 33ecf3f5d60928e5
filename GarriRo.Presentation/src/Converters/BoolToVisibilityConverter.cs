/*
 * Converts a bound boolean to Visible or Collapsed and back, with an optional "Invert" parameter,
 * matched case-insensitively, that flips the mapping in both directions.
 */
using System.Windows;
using System.Windows.Data;

namespace GarriRo.Presentation.Converters;

/// <summary>Maps a boolean to <see cref="Visibility"/>. Pass "Invert" as parameter to flip the mapping.</summary>
public class BoolToVisibilityConverter : IValueConverter
{
    private static bool IsInverted(object? parameter) =>
        parameter is string s && string.Equals(s, "Invert", StringComparison.OrdinalIgnoreCase);

    public object Convert(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
    {
        // Anything but a boxed true, including null or a non-boolean, counts as false.
        var b = value is true;
        // The XOR applies the inversion: false with "Invert" gives Visible.
        return (b ^ IsInverted(parameter)) ? Visibility.Visible : Visibility.Collapsed;
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
    {
        var visible = value is Visibility v && v == Visibility.Visible;
        // Hidden and Collapsed both read back as false before inversion.
        return visible ^ IsInverted(parameter);
    }
}
