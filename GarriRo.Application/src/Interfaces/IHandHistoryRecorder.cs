namespace GarriRo.Application.Interfaces;

/// <summary>
/// Anchors tournament events onto the hand timeline of a tournament.
/// </summary>
public interface IHandHistoryRecorder
{
    /// <summary>
    /// Appends one event to its tournament timeline.
    /// </summary>
    Task RecordAsync(HandHistoryEvent evt, CancellationToken ct = default);

    /// <summary>
    /// Full recorded timeline of one tournament.
    /// </summary>
    Task<IReadOnlyList<HandHistoryEvent>> GetTimelineAsync(int tournamentId, CancellationToken ct = default);

    /// <summary>
    /// Deletes the whole timeline of the tournament.
    /// </summary>
    Task ClearAsync(int tournamentId, CancellationToken ct = default);
}
