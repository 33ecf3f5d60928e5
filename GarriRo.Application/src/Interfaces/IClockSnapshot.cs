/*
 * Read-only view of one tournament's clock: its levels, the current and next level, the time
 * remaining and the run state.
 */
using GarriRo.Domain.Entities;

namespace GarriRo.Application.Interfaces;

public interface IClockSnapshot
{
    int TournamentId { get; }
    IReadOnlyList<BlindLevel> Levels { get; }
    int CurrentLevelIndex { get; }
    BlindLevel CurrentLevel { get; }
    BlindLevel NextLevel { get; }
    TimeSpan Remaining { get; }
    bool IsRunning { get; }
    bool IsPaused { get; }
    bool HasStarted => IsRunning;
}
