/*
 * Produces display text for a tournament status in a multi-binding, and only the first bound value
 * is read. Known statuses map to a translation key, which is looked up through the localization
 * service resolved from App.ServiceProvider on every conversion.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GarriRo.Application.Services;
using GarriRo.Domain.Enums;

namespace GarriRo.Presentation.Converters;

// Returns localized status text. Kept lightweight for XAML binding; resolves the
// localization service via the IoC provider at conversion time.
public class TournamentStatusToTextConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // An empty value array, or a first value that isn't a status, shows a dash placeholder.
        if (values.Length == 0 || values[0] is not TournamentStatus status)
            return "—";

        var key = status switch
        {
            TournamentStatus.Created   => "tournamentStatus.created",
            TournamentStatus.Running   => "tournamentStatus.running",
            TournamentStatus.Paused    => "tournamentStatus.paused",
            TournamentStatus.Finished  => "tournamentStatus.finished",
            TournamentStatus.Cancelled => "tournamentStatus.cancelled",
            _ => null,
        };

        // A status with no key, such as 7 cast to the enum, is shown through ToString, which gives
        // "7".
        if (key is null) return status.ToString();

        try
        {
            var loc = App.ServiceProvider?.GetService(typeof(ILocalizationService)) as ILocalizationService;
            // If the provider or the service is missing, or T returns null, the raw key is shown.
            // Any exception during the lookup also falls back to the key, so the binding does not
            // fail.
            return loc?.T(key) ?? key;
        }
        catch { return key; }
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
