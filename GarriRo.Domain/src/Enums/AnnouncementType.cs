namespace GarriRo.Domain.Enums;

/// <summary>
/// Defines the types of voice announcements that can be triggered by tournament events.
/// Each type represents a specific tournament event that may require audio notification.
/// </summary>
public enum AnnouncementType
{
    /// <summary>Tournament has started.</summary>
    TournamentStart = 0,

    /// <summary>Level has changed.</summary>
    LevelChange = 1,
    
    /// <summary>Level change is coming soon.</summary>
    LevelChangeSoon = 2,
    
    /// <summary>Tournament has been paused.</summary>
    Pause = 3,
    
    /// <summary>Tournament has resumed.</summary>
    Resume = 4,
    
    /// <summary>A break is coming soon.</summary>
    BreakSoon = 5,
    
    /// <summary>A break has started.</summary>
    BreakStart = 6,
    
    /// <summary>A break has ended.</summary>
    BreakEnd = 7,
    
    /// <summary>The tournament is entering the bubble.</summary>
    Bubble = 8,
    
    /// <summary>The final table has been reached.</summary>
    FinalTable = 9,
    
    /// <summary>A bounty elimination has occurred.</summary>
    BountyElimination = 10,
    
    /// <summary>A Space KO reveal.</summary>
    SpaceKOReveal = 11,
    
    /// <summary>A Shuffle Up and Deal announcement.</summary>
    ShuffleUpAndDeal = 12,
    
    /// <summary>Tournament has finished and a winner has been declared.</summary>
    TournamentWinner = 13,

    /// <summary>The clock has been stopped.</summary>
    ClockStopped = 14,

    /// <summary>Time has been added to the level.</summary>
    TimeAdded = 15,

    /// <summary>Time has been removed from the level.</summary>
    TimeRemoved = 16,

    /// <summary>The bell that marks a pause.</summary>
    PauseBell = 17,

    /// <summary>A period of play has ended.</summary>
    PeriodEnded = 18,

    /// <summary>The buzzer.</summary>
    Buzzer = 19,

    /// <summary>The transition to the final scores once play is over.</summary>
    GameOverTransition = 20
}
