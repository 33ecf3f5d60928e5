namespace GarriRo.Domain.Enums;

/// <summary>
/// Defines the overall state of the entire tournament.
/// </summary>
public enum TournamentStatus
{
    /// <summary>
    /// Values are explicit, so reordering members does not change stored numbers.
    /// </summary>
    Created = 0,
    Running = 1,
    Paused = 2,
    Finished = 3,
    Cancelled = 4,
    Archived = 5,
    Autofilled = 6
}
