/*
 * Holds four fixed lookup tables that map each clock data type to a display name: full French and
 * English labels, plus compact French and English labels for tight spaces. GetLabel and GetShort
 * pick a table from a language code and fall back to the enum member's own name when the table
 * lacks that key. The tables are built once when the class is first used and share no state beyond
 * that. All four list the same set of keys, so a new enum member needs an entry in each table or
 * it will show its raw identifier.
 */
using GarriRo.Domain.Enums;
using System.Collections.Generic;

namespace GarriRo.Domain.Helpers;

public static class ClockDataTypeLabels
{
    /// <summary>
    /// Full French labels, used for any language code other than "en". The initializer uses indexer
    /// syntax, so a key written twice keeps the last value instead of throwing as Add would; check
    /// for repeats when editing.
    /// </summary>
    public static readonly IReadOnlyDictionary<ClockDataType, string> Fr = new Dictionary<ClockDataType, string>
    {
        [ClockDataType.Empty]               = "(Vide)",
        [ClockDataType.Timer]               = "Chrono",
        [ClockDataType.LevelName]           = "Nom du niveau",
        [ClockDataType.LevelNumber]         = "Niveau",
        [ClockDataType.CurrentBlinds]       = "Blinds",
        [ClockDataType.NextBlinds]          = "Prochaines blinds",

        [ClockDataType.NextBreakCountdown]  = "Prochaine pause",
        [ClockDataType.NextBreakLevelsCount] = "Niveaux avant pause",

        [ClockDataType.PlayersRemaining]    = "Joueurs restants",
        [ClockDataType.TotalEntries]        = "Joueurs au départ",
        [ClockDataType.TotalPrizePool]      = "Prize pool total",
        [ClockDataType.FirstPlacePrize]     = "Premier prix",
        [ClockDataType.CurrentPlacePrize]   = "Place actuelle (paradis)",
        [ClockDataType.NextPlacePrize]      = "Prochaine place",
        [ClockDataType.MoneyJump]           = "Money jump",
        [ClockDataType.BubblePlace]         = "Place bulle",
        [ClockDataType.LargestStack]        = "Plus gros stack",
        [ClockDataType.LargestStackBB]      = "Plus gros stack (BB)",
        [ClockDataType.AverageStack]        = "Stack moyen",
        [ClockDataType.AverageStackBB]      = "Stack moyen (BB)",
        [ClockDataType.SmallestStack]       = "Plus petit stack",
        [ClockDataType.SmallestStackBB]     = "Plus petit stack (BB)",
        [ClockDataType.StartingStack]       = "Stack de départ",
        [ClockDataType.TournamentName]      = "Nom du tournoi",
        [ClockDataType.TournamentFormat]    = "Format du tournoi",
        [ClockDataType.PayoutMarquee]       = "Payout défilant",
        [ClockDataType.CustomText]          = "Texte libre",

        [ClockDataType.PlayerQRCode]        = "QR joueur",
        [ClockDataType.DealerQRCode]        = "QR dealer",
        [ClockDataType.ChipsRow]            = "Jetons",
        [ClockDataType.TopBounties]         = "Top bounties",
        [ClockDataType.LevelsSchedule]      = "Planning des niveaux",
    };

    /// <summary>
    /// Full English labels, chosen only when the language argument is exactly "en". Keys should
    /// match the French table so both languages behave the same.
    /// </summary>
    public static readonly IReadOnlyDictionary<ClockDataType, string> En = new Dictionary<ClockDataType, string>
    {
        [ClockDataType.Empty]               = "(Empty)",
        [ClockDataType.Timer]               = "Timer",
        [ClockDataType.LevelName]           = "Level name",
        [ClockDataType.LevelNumber]         = "Level",
        [ClockDataType.CurrentBlinds]       = "Blinds",
        [ClockDataType.NextBlinds]          = "Next blinds",

        [ClockDataType.NextBreakCountdown]  = "Next break",
        [ClockDataType.NextBreakLevelsCount] = "Levels until break",

        [ClockDataType.PlayersRemaining]    = "Players remaining",
        [ClockDataType.TotalEntries]        = "Total entries",
        [ClockDataType.TotalPrizePool]      = "Total prize pool",
        [ClockDataType.FirstPlacePrize]     = "First place prize",
        [ClockDataType.CurrentPlacePrize]   = "Current place (paradise)",
        [ClockDataType.NextPlacePrize]      = "Next place",
        [ClockDataType.MoneyJump]           = "Money jump",
        [ClockDataType.BubblePlace]         = "Bubble place",
        [ClockDataType.LargestStack]        = "Largest stack",
        [ClockDataType.LargestStackBB]      = "Largest stack (BB)",
        [ClockDataType.AverageStack]        = "Average stack",
        [ClockDataType.AverageStackBB]      = "Average stack (BB)",
        [ClockDataType.SmallestStack]       = "Smallest stack",
        [ClockDataType.SmallestStackBB]     = "Smallest stack (BB)",
        [ClockDataType.StartingStack]       = "Starting stack",
        [ClockDataType.TournamentName]      = "Tournament name",
        [ClockDataType.TournamentFormat]    = "Tournament format",
        [ClockDataType.PayoutMarquee]       = "Payout marquee",
        [ClockDataType.CustomText]          = "Custom text",

        [ClockDataType.PlayerQRCode]        = "Player QR",
        [ClockDataType.DealerQRCode]        = "Dealer QR",
        [ClockDataType.ChipsRow]            = "Chips",
        [ClockDataType.TopBounties]         = "Top bounties",
        [ClockDataType.LevelsSchedule]      = "Level schedule",
    };

    /// <summary>
    /// Compact labels for the default (non-"en") language, meant for narrow cells. Several entries
    /// are symbols or emoji rather than words, so the display must be able to render those
    /// characters. Like the other tables, a repeated key silently overwrites the earlier value.
    /// </summary>
    public static readonly IReadOnlyDictionary<ClockDataType, string> Short = new Dictionary<ClockDataType, string>
    {
        [ClockDataType.Empty]               = "—",
        [ClockDataType.Timer]               = "⏱",
        [ClockDataType.LevelName]           = "Nv Nom",
        [ClockDataType.LevelNumber]         = "Lvl",
        [ClockDataType.CurrentBlinds]       = "Blinds",
        [ClockDataType.NextBlinds]          = "Next BL",
        [ClockDataType.NextBreakCountdown]  = "Break",
        [ClockDataType.NextBreakLevelsCount] = "Before Brk",
        [ClockDataType.PlayersRemaining]    = "Reste",
        [ClockDataType.TotalEntries]        = "Entrees",
        [ClockDataType.TotalPrizePool]      = "💰 Cash",
        [ClockDataType.FirstPlacePrize]     = "1er prix",
        [ClockDataType.CurrentPlacePrize]   = "Place →",
        [ClockDataType.NextPlacePrize]      = "Prochaine",
        [ClockDataType.MoneyJump]           = "Jump",
        [ClockDataType.BubblePlace]         = "Bulle",
        [ClockDataType.LargestStack]        = "Largest",
        [ClockDataType.LargestStackBB]      = "Large BB",
        [ClockDataType.AverageStack]        = "Moyen",
        [ClockDataType.AverageStackBB]      = "Moy. BB",
        [ClockDataType.SmallestStack]       = "Smallest",
        [ClockDataType.SmallestStackBB]     = "Small BB",
        [ClockDataType.StartingStack]       = "Depart",
        [ClockDataType.TournamentName]      = "Tournoi",
        [ClockDataType.TournamentFormat]    = "Format",
        [ClockDataType.PayoutMarquee]       = "Payout",
        [ClockDataType.CustomText]          = "Texte",
        [ClockDataType.PlayerQRCode]        = "QR Plyr",
        [ClockDataType.DealerQRCode]        = "QR Dlr",
        [ClockDataType.ChipsRow]            = "Planning",
        [ClockDataType.TopBounties]         = "🏆 Top",
        [ClockDataType.LevelsSchedule]      = "Niveaux",
    };

    /// <summary>
    /// Compact English counterparts, read by GetShort only when the language is exactly "en". Keys
    /// line up with the Short table entry for entry.
    /// </summary>
    public static readonly IReadOnlyDictionary<ClockDataType, string> ShortEn = new Dictionary<ClockDataType, string>
    {
        [ClockDataType.Empty]               = "—",
        [ClockDataType.Timer]               = "⏱",
        [ClockDataType.LevelName]           = "Lvl Name",
        [ClockDataType.LevelNumber]         = "Lvl",
        [ClockDataType.CurrentBlinds]       = "Blinds",
        [ClockDataType.NextBlinds]          = "Next BL",
        [ClockDataType.NextBreakCountdown]  = "Brk",
        [ClockDataType.NextBreakLevelsCount] = "Before Brk",
        [ClockDataType.PlayersRemaining]    = "Left",
        [ClockDataType.TotalEntries]        = "Entries",
        [ClockDataType.TotalPrizePool]      = "💰 Cash",
        [ClockDataType.FirstPlacePrize]     = "1st prize",
        [ClockDataType.CurrentPlacePrize]   = "Place →",
        [ClockDataType.NextPlacePrize]      = "Next",
        [ClockDataType.MoneyJump]           = "Jump",
        [ClockDataType.BubblePlace]         = "Bubble",
        [ClockDataType.LargestStack]        = "Largest",
        [ClockDataType.LargestStackBB]      = "Large BB",
        [ClockDataType.AverageStack]        = "Average",
        [ClockDataType.AverageStackBB]      = "Avg. BB",
        [ClockDataType.SmallestStack]       = "Smallest",
        [ClockDataType.SmallestStackBB]     = "Small BB",
        [ClockDataType.StartingStack]       = "Starting",
        [ClockDataType.TournamentName]      = "Tournament",
        [ClockDataType.TournamentFormat]    = "Format",
        [ClockDataType.PayoutMarquee]       = "Payout",
        [ClockDataType.CustomText]          = "Text",
        [ClockDataType.PlayerQRCode]        = "QR Plyr",
        [ClockDataType.DealerQRCode]        = "QR Dlr",
        [ClockDataType.ChipsRow]            = "Schedule",
        [ClockDataType.TopBounties]         = "🏆 Top",
        [ClockDataType.LevelsSchedule]      = "Levels",
    };

    /// <summary>
    /// Picks En when lang equals "en" by ordinal, case-sensitive comparison; "EN", "en-US" or null
    /// all fall through to Fr. TryGetValue then returns the label or, if the key is absent,
    /// dt.ToString(). Example: GetLabel(ClockDataType.Timer, "en") gives "Timer", while
    /// GetLabel(ClockDataType.Timer, "EN") gives "Chrono".
    /// </summary>
    public static string GetLabel(ClockDataType dt, string lang = "fr")
        => (lang == "en" ? En : Fr).TryGetValue(dt, out var l) ? l : dt.ToString();

    /// <summary>
    /// Same selection and fallback as GetLabel, but over ShortEn and Short. Example:
    /// GetShort(ClockDataType.PlayersRemaining) uses the default "fr" and returns "Reste", and with
    /// "en" it returns "Left"; a key absent from both tables returns the enum name.
    /// </summary>
    public static string GetShort(ClockDataType dt, string lang = "fr")
        => (lang == "en" ? ShortEn : Short).TryGetValue(dt, out var l) ? l : dt.ToString();
}
