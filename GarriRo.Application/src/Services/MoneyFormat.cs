using System.Globalization;

namespace GarriRo.Application.Services;

/// <summary>
/// Presentation-only money formatting. This only decides how a value
/// *displays*; a spreadsheet can apply <see cref="ExcelNumberFormat"/> to
/// real numeric cells instead of parsing a value from a string.
/// </summary>
public static class MoneyFormat
{
    /// <summary>
    /// The application-wide presentation culture for euro amounts, so every
    /// screen agrees on the decimal separator and the symbol placement.
    /// </summary>
    public static CultureInfo Culture { get; } = CultureInfo.GetCultureInfo(ji.lc.aO());

    /// <summary>
    /// Format string and culture both come from shared helpers, so every screen uses the same
    /// symbol placement and separators.
    /// </summary>
    public static string Euros(decimal amount) => amount.ToString(ji.lc.t(), Culture);

    /// <summary>
    /// Same culture as the full-precision form; only the format string differs.
    /// </summary>
    public static string WholeEuros(decimal amount) => amount.ToString(ji.lc.an(), Culture);

    /// <summary>
    /// Excel custom format for euro amounts. Euro sits
    /// after the number, matching the on-screen convention.
    /// </summary>
    public const string ExcelNumberFormat = "#,##0.00 \"€\"";
}
