namespace GarriRo.Application.Services;

/// <summary>
/// A point-in-time snapshot of the clock state: the current level, its blinds and ante, and
/// whether the clock is running or paused. Consumed by the statistics figures; deliberately a
/// snapshot of data, never a reference to the running service.
/// </summary>
public sealed record ClockReading(
    int LevelNumber,
    int SmallBlind,
    int BigBlind,
    int Ante,
    bool IsRunning,
    bool IsPaused);
