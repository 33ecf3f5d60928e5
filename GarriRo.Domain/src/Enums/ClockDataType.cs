namespace GarriRo.Domain.Enums;

/// <summary>
/// Defines data items that can be rendered in a clock cell.
/// </summary>
public enum ClockDataType
{
    /// <summary>No content.</summary>
    Empty = 0,

    /// <summary>Countdown timer.</summary>
    Timer = 1,

    /// <summary>Active level name.</summary>
    LevelName = 2,

    /// <summary>Current level number.</summary>
    LevelNumber = 3,

    /// <summary>Current level blinds.</summary>
    CurrentBlinds = 4,

    /// <summary>Next level blinds.</summary>
    NextBlinds = 5,

    /// <summary>Time remaining until next break.</summary>
    NextBreakCountdown = 6,

    /// <summary>Number of levels until next break.</summary>
    NextBreakLevelsCount = 7,

    /// <summary>Players remaining.</summary>
    PlayersRemaining = 8,

    /// <summary>Total entries count.</summary>
    TotalEntries = 9,

    /// <summary>Total prize pool.</summary>
    TotalPrizePool = 10,

    /// <summary>Prize for the 1st place.</summary>
    FirstPlacePrize = 11,

    /// <summary>Prize for the current place.</summary>
    CurrentPlacePrize = 12,

    /// <summary>Prize for the next higher payout place.</summary>
    NextPlacePrize = 13,

    /// <summary>Money jump to the next payout place.</summary>
    MoneyJump = 14,

    /// <summary>Bubble place.</summary>
    BubblePlace = 15,

    /// <summary>Largest stack.</summary>
    LargestStack = 16,

    /// <summary>Largest stack in big blinds.</summary>
    LargestStackBB = 17,

    /// <summary>Average stack.</summary>
    AverageStack = 18,

    /// <summary>Average stack in big blinds.</summary>
    AverageStackBB = 19,

    /// <summary>Smallest stack.</summary>
    SmallestStack = 20,

    /// <summary>Smallest stack in big blinds.</summary>
    SmallestStackBB = 21,

    /// <summary>Starting stack amount.</summary>
    StartingStack = 22,

    /// <summary>Tournament name.</summary>
    TournamentName = 23,

    /// <summary>Tournament format.</summary>
    TournamentFormat = 24,

    /// <summary>Scrolling marquee of payouts.</summary>
    PayoutMarquee = 25,

    /// <summary>Custom static text.</summary>
    CustomText = 26,

    /// <summary>QR code for players.</summary>
    PlayerQRCode = 27,

    /// <summary>QR code for dealers.</summary>
    DealerQRCode = 28,

    /// <summary>Row of chips.</summary>
    ChipsRow = 29,

    /// <summary>Top bounties.</summary>
    TopBounties = 30,

    /// <summary>Levels schedule.</summary>
    LevelsSchedule = 31,

    // Matchday cells of the built-in ClockLayoutSeeder templates.
    AgeCategory = 32,
    AlnoRiaFamilyText = 33,
    AwayTeam = 34,
    CountdownDays = 35,
    CountdownDelayed = 36,
    CountdownTitle = 37,
    GameStarts = 38,
    GameStartsTitle = 39,
    Generic = 40,
    HomeTeam = 41,
    KickOff = 42,
    KickOffDate = 43,
    KickOffDelayed = 44,
    ManagerAway = 45,
    ManagerHome = 46,
    MatchdayKeywords = 47,
    MatchNameFooter = 48,
    MatchNameHeader = 49,
    Score = 50,
    Sponsor = 51,

    /// <summary>Rimes ticker.</summary>
    MarqueeRimes = 52
}
