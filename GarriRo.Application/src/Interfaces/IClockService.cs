using GarriRo.Domain.Entities;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Reloj de blinds. La API sin torneo actúa sobre el torneo vivo; las
/// variantes por torneo actúan sobre el torneo indicado. Singleton con
/// eventos; la UI se suscribe.
/// </summary>
public interface IClockService
{
    /// <summary>
    /// Levels of the live tournament clock, loaded by Load or LoadIfChanged.
    /// </summary>
    IReadOnlyList<BlindLevel> Levels { get; }
    /// <summary>
    /// Index into Levels of the level being played.
    /// </summary>
    int CurrentLevelIndex { get; }
    BlindLevel? CurrentLevel { get; }
    BlindLevel? NextLevel { get; }
    TimeSpan Remaining { get; }
    bool IsRunning { get; }
    bool IsPaused { get; }

    /// <summary>
    /// Raised periodically while the clock runs so the UI can refresh Remaining.
    /// </summary>
    event EventHandler? Tick;
    event EventHandler<BlindLevel>? LevelChanged;

    event EventHandler? Started;
    event EventHandler? Paused;
    event EventHandler? Resumed;

    void Load(IReadOnlyList<BlindLevel> levels);
    /// <summary>
    /// Reloads only when the template id or levels differ, so a running clock is not reset for no
    /// reason.
    /// </summary>
    void LoadIfChanged(int? blindTemplateId, IReadOnlyList<BlindLevel> levels);

    Task StartAsync(CancellationToken ct = default);
    Task PauseAsync();
    void Resume();
    Task StopAsync();

    /// <summary>
    /// Return false when there is no level in that direction.
    /// </summary>
    bool GoToNextLevel();
    bool GoToPreviousLevel();
    void SetRemaining(TimeSpan remaining);
    /// <summary>
    /// Returns the remaining time actually set for that tournament.
    /// </summary>
    TimeSpan SetRemainingFor(int tournamentId, TimeSpan remaining);

    /// <summary>
    /// Per-tournament view of the clock, independent of the live tournament.
    /// </summary>
    IClockSnapshot GetState(int tournamentId);
    Task PauseForAsync(int tournamentId);
    void ResumeFor(int tournamentId);
    Task StopForAsync(int tournamentId);
    // Restaura el reloj de un torneo a un estado persistido (nivel
    // <paramref name="levelIndex"/>, tiempo restante, iniciado o no).
    bool RestoreFor(int tournamentId, int levelIndex, TimeSpan remaining, bool started);
    /// <summary>
    /// Raised with the tournament id when its remaining time is changed by hand.
    /// </summary>
    event EventHandler<int>? RemainingAdjustedForTournament;

    // Eventos por torneo (siempre llevan el tournamentId).
    event EventHandler<int>? TickForTournament;
    event EventHandler<(int TournamentId, BlindLevel Level)>? LevelChangedForTournament;
    event EventHandler<int>? StartedForTournament;
    event EventHandler<int>? PausedForTournament;
    event EventHandler<int>? ResumedForTournament;
}
