using System.Globalization;

namespace GarriRo.Application.Services;

/// <summary>
/// Column headers and formats of the statistics CSV exports.
/// </summary>
public static class AppStrings
{
    public const string CsvSeparator = ",";
    public const string CsvHeaderPlayers = "PlayerId,TournamentsPlayed,Wins,ItmPercent,Roi,TotalBuyIns,TotalWinnings,NetProfit";
    public const string CsvHeaderMonthly = "Year,Month,TournamentCount,PlayerCount,PrizePool";
    public const string FormatDecimal2 = "F2";
}

/// <summary>
/// Localization keys of the points finalization errors.
/// </summary>
public static class Localization
{
    public const string PointsFinalization_NoPlayers = "points.finalization.noPlayers";
    public const string PointsFinalization_NotSingleSurvivor = "points.finalization.notSingleSurvivor";
    public const string PointsFinalization_MissingPlayerIdentity = "points.finalization.missingPlayerIdentity";
}

/// <summary>
/// Unit shown after an amount.
/// </summary>
public static class UnitLabels
{
    public const string Points = "pts";
}

/// <summary>
/// Values of <c>Tournament.PaidPlacesType</c>: a fixed count of places or a percentage of the field.
/// </summary>
public static class PaidPlaceTypes
{
    public const string Absolute = "Fixed";
    public const string Percentage = "Percentage";
}

/// <summary>
/// Validation messages of the tournament settings.
/// </summary>
public static class Locale
{
    public static class TournamentPreset
    {
        public const string Name = "A preset needs a name.";
    }
}

/// <summary>
/// Fixed labels of tournaments.
/// </summary>
public static class Labels
{
    /// <summary>The flight label that MultiFlightService gives the Day 2 tournament.</summary>
    public const string DayTwo = "Day 2";
}

/// <summary>
/// Messages of the mystery bounty envelopes and of the notifications sent to the players' phones.
/// </summary>
public static class Strings
{
    public const string BountyGenerateNoPayers = "Aucun joueur payant : la cagnotte des primes est vide.";
    public const string BountyErrListRequired = "La liste des primes est vide.";
    public const string BountyErrNegative = "Une prime ne peut pas être négative.";
    public const string BountyErrSumMismatch = "Le total des primes ({0}) ne correspond pas à la cagnotte ({1}).";
    public const string MbErrAlreadyDrawn = "Des enveloppes ont déjà été tirées : la liste ne peut plus changer.";
    public const string BountyErrNotFound = "Tournoi introuvable.";
    public const string BountyErrNotMystery = "Ce tournoi n'est pas un Mystery Bounty.";

    public const string TournamentBreakTitle = "Pausa";
    public const string TournamentStartedTitle = "Torneo iniciado";
    public const string TournamentStartedBody = "¡Suerte en las mesas!";

    public static string Format(string fmt, params object[] args) => string.Format(CultureInfo.CurrentCulture, fmt, args);

    public static string TournamentBreakBodyFormat(int minutes) => $"Pausa de {minutes} minutos.";

    public static string TournamentLevelChangedTitleFormat(int level) => $"Nivel {level}";

    public static string TournamentNewBlindsFormat(string blinds) => $"Nuevas ciegas: {blinds}";

    public static string TournamentPreviousBlindsFormat(int sb, int bb) => $" (antes {sb}/{bb})";
}

/// <summary>
/// W3C relative luminance of a colour.
/// </summary>
public static class ContrastRatio
{
    /// <summary>0 for black to 1 for white, from a #RRGGBB or #RGB hex colour.</summary>
    public static double RelativeLuminance(string hex)
    {
        var h = hex.Trim().TrimStart('#');
        if (h.Length == 3) h = string.Concat(h.Select(c => new string(c, 2)));
        if (h.Length == 8) h = h[2..];
        double Channel(int offset)
        {
            var c = int.Parse(h.AsSpan(offset, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture) / 255.0;
            return c <= 0.03928 ? c / 12.92 : Math.Pow((c + 0.055) / 1.055, 2.4);
        }
        return 0.2126 * Channel(0) + 0.7152 * Channel(2) + 0.0722 * Channel(4);
    }
}
