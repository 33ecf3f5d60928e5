/*
 * Turns a table occupancy state into a display label for WPF bindings. Convert picks a resource
 * key through KeyFor and reads the text from the LocalizationProxy singleton's indexer.
 */
using System.Globalization;
using System.Windows.Data;
using GarriRo.Application.Services;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Converters;

/// <summary>
/// Converts a <see cref="TableOccupancyState"/> into the localized display label.
/// </summary>
public sealed class TableStateLabelConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object? parameter, CultureInfo culture)
    {
        // A null or non-state value yields an empty label instead of a lookup.
        if (value is not TableOccupancyState state)
        {
            return string.Empty;
        }

        return LocalizationProxy.Instance[KeyFor(state)];
    }

    public object ConvertBack(object value, Type targetType, object? parameter, CultureInfo culture)
        => Binding.DoNothing;

    /// <summary>
    /// Any state other than Full or Empty, including an undefined numeric value, falls back to the
    /// open key.
    /// </summary>
    internal static string KeyFor(TableOccupancyState state) => state switch
    {
        TableOccupancyState.Full  => "tables.state.full",
        TableOccupancyState.Empty => "tables.state.empty",
        _                         => "tables.state.open",
    };
}
