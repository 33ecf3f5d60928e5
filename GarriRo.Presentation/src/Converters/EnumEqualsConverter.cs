using System.Windows.Data;

namespace GarriRo.Presentation.Converters;

/// <summary>
/// Radio-style mapping between an enum-valued view model and its UI selectors:
/// the control is checked when <c>Value</c> equals the converter parameter, and
/// checking the control writes the parameter back. The parameter is the invariant
/// NAME (in x:Static or as a plain string) - never the display text, which flips
/// with the active language and would otherwise break on a language switch.
/// </summary>
public sealed class EnumEqualsConverter : IValueConverter
{
    /// <summary>
    /// Compares by enum name, case-sensitive; a null value or non-string parameter is unchecked.
    /// </summary>
    public object Convert(object? value, Type targetType, object? parameter,
        System.Globalization.CultureInfo culture)
        => value is not null && parameter is string name
           && string.Equals(value.ToString(), name, StringComparison.Ordinal);

    public object? ConvertBack(object? value, Type targetType, object? parameter,
        System.Globalization.CultureInfo culture)
    {
        // Unchecking writes nothing back, so the selection only changes when another control is
        // checked.
        if (value is not true || parameter is not string name)
            return System.Windows.Data.Binding.DoNothing;

        // Unwraps nullable enums so a property typed as a nullable enum still parses the name.
        var enumType = Nullable.GetUnderlyingType(targetType) ?? targetType;
        return enumType.IsEnum && Enum.TryParse(enumType, name, false, out var parsed)
            ? parsed
            : System.Windows.Data.Binding.DoNothing;
    }
}
