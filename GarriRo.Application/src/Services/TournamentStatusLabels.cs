using GarriRo.Domain.Enums;

namespace GarriRo.Application.Services;

/// <summary>
/// Maps <see cref="TournamentStatus"/> to its dictionary key and refines a persisted
/// status by the clock's flags.
/// </summary>
public static class TournamentStatusLabels
{
    /// <summary>Dictionary key for display.</summary>
    public static string Key(TournamentStatus status) => status switch
    {
        TournamentStatus.Running => "TournamentStatus.Running",
        TournamentStatus.Paused => "TournamentStatus.Paused",
        TournamentStatus.Finished => "TournamentStatus.Completed",
        TournamentStatus.Cancelled => "TournamentStatus.Closed",
        _ => "TournamentStatus.Registration",
    };

    /// <summary>
    /// The live status: the persisted <paramref name="persisted"/> status refined by the
    /// clock flags — <see cref="TournamentStatus.Paused"/> while the clock is paused,
    /// <see cref="TournamentStatus.Running"/> while it ticks, otherwise the stored status.
    /// </summary>
    public static TournamentStatus Live(
        TournamentStatus persisted, bool clockRunning, bool clockPaused)
    {
        // A paused clock that is not running keeps the persisted status, so the paused flag only
        // matters while running.
        if (!clockRunning)
        {
            return persisted;
        }

        // Paused wins over running: running and paused together report Paused.
        return clockPaused ? TournamentStatus.Paused : TournamentStatus.Running;
    }
}
