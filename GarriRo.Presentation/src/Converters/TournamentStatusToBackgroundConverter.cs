/*
 * Maps a tournament status to a background brush for WPF bindings, creating a new SolidColorBrush
 * on every call rather than reusing one.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using GarriRo.Domain.Enums;

namespace GarriRo.Presentation.Converters;

public class TournamentStatusToBackgroundConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Non-status input, such as null while a binding is still resolving, gets the same dark
        // gray as Created and as the default arm.
        if (value is not TournamentStatus status)
            return new SolidColorBrush(Color.FromRgb(64, 64, 64));

        return status switch
        {
            TournamentStatus.Created  => new SolidColorBrush(Color.FromRgb(64, 64, 64)),   // Dark Gray
            TournamentStatus.Running  => new SolidColorBrush(Color.FromRgb(46, 125, 50)),  // Dark Green
            TournamentStatus.Paused   => new SolidColorBrush(Color.FromRgb(230, 81, 0)),   // Dark Orange
            TournamentStatus.Finished => new SolidColorBrush(Color.FromRgb(212, 175, 55)), // Gold / Amber
            TournamentStatus.Cancelled => new SolidColorBrush(Color.FromRgb(198, 40, 40)), // Red
            _                         => new SolidColorBrush(Color.FromRgb(64, 64, 64))
        };
    }

    /// <summary>
    /// Conversion is one-way only, so using this converter in a two-way binding throws when the
    /// target pushes a value back.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
