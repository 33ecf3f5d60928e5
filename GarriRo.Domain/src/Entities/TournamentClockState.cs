namespace GarriRo.Domain.Entities;

/// <summary>
/// Represents the persistent engine state of the blind clock for a specific tournament.
/// Allows resuming at the exact same level and elapsed time after a dropout or reboot.
/// </summary>
public class TournamentClockState
{
    /// <summary>
    /// One state per tournament, keyed by tournament id.
    /// </summary>
    public int TournamentId { get; set; }
    public int LevelIndex { get; set; }
    /// <summary>
    /// Time left in the current level at SavedAtUtc; on resume, subtract time elapsed since then
    /// unless IsPaused.
    /// </summary>
    public long RemainingMilliseconds { get; set; }
    public bool HasStarted { get; set; }
    public bool IsPaused { get; set; }
    public DateTime SavedAtUtc { get; set; }
}
