/*
 * Saves each tournament's clock state to a store when the clock reports a start, pause, resume,
 * remaining-time adjustment or level change, and during ticks at most once per RunningInterval.
 * Start subscribes the handlers and Dispose removes them. Each handler stamps the tournament in
 * _savedAt and queues SaveNowAsync on the thread pool, where a one-slot semaphore lets only one
 * write run at a time. Store errors other than cancellation go to SaveFailed instead of being
 * thrown, and RestoreAsync feeds a loaded state back into the clock.
 */
using System.Collections.Concurrent;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;

namespace GarriRo.Application.Services;

public sealed class ClockStateRecorder : IDisposable
{
    public static readonly TimeSpan RunningInterval = TimeSpan.FromSeconds(10);

    private readonly IClockService _clock;
    private readonly IClockStateStore _store;
    private readonly TimeProvider _time;
    private readonly SemaphoreSlim _saveGate = new(1, 1);
    /// <summary>
    /// Maps tournament id to the TimeProvider timestamp of its last save; its keys are also the set
    /// that FlushAsync writes.
    /// </summary>
    private readonly ConcurrentDictionary<int, long> _savedAt = new();

    public event EventHandler<Exception>? SaveFailed;
    /// <summary>
    /// Stops a second Start from adding every handler twice, which would double each save.
    /// </summary>
    private bool _started;

    public ClockStateRecorder(IClockService clock, IClockStateStore store)
        : this(clock, store, TimeProvider.System)
    {
    }

    /// <summary>
    /// Takes a TimeProvider so elapsed time and the saved UTC time come from the supplied source
    /// rather than the system clock.
    /// </summary>
    internal ClockStateRecorder(IClockService clock, IClockStateStore store, TimeProvider time)
    {
        _clock = clock;
        _store = store;
        _time = time;
    }

    public void Start()
    {
        if (_started)
        {
            return;
        }

        _started = true;
        _clock.StartedForTournament += OnStateChanged;
        _clock.PausedForTournament += OnStateChanged;
        _clock.ResumedForTournament += OnStateChanged;
        _clock.RemainingAdjustedForTournament += OnStateChanged;
        _clock.LevelChangedForTournament += OnLevelChanged;
        _clock.TickForTournament += OnTick;
    }

    public void Dispose()
    {
        if (!_started)
        {
            return;
        }

        _started = false;
        _clock.StartedForTournament -= OnStateChanged;
        _clock.PausedForTournament -= OnStateChanged;
        _clock.ResumedForTournament -= OnStateChanged;
        _clock.RemainingAdjustedForTournament -= OnStateChanged;
        _clock.LevelChangedForTournament -= OnLevelChanged;
        _clock.TickForTournament -= OnTick;
    }

    private void OnStateChanged(object? sender, int tournamentId) => Save(tournamentId);
    private void OnLevelChanged(object? sender, (int TournamentId, BlindLevel Level) changed) => Save(changed.TournamentId);

    private void OnTick(object? sender, int tournamentId)
    {
        // A tournament's first tick saves at once; after that a tick saves only when
        // RunningInterval has passed since the stored timestamp, so a tick 9.9 s after a save is
        // skipped and one at 10 s saves.
        if (!_savedAt.TryGetValue(tournamentId, out var previous)
            || _time.GetElapsedTime(previous) >= RunningInterval)
        {
            Save(tournamentId);
        }
    }

    private void Save(int tournamentId)
    {
        if (tournamentId <= 0)
        {
            return;
        }

        // Stamped before queueing so ticks that arrive while the write is pending do not queue
        // more writes.
        _savedAt[tournamentId] = _time.GetTimestamp();
        // Nothing awaits this task, so SaveNowAsync reports its own failures through SaveFailed.
        _ = Task.Run(() => SaveNowAsync(tournamentId));
    }

    public async Task SaveNowAsync(int tournamentId, CancellationToken ct = default)
    {
        if (tournamentId <= 0)
        {
            return;
        }

        await _saveGate.WaitAsync(ct).ConfigureAwait(false);
        try
        {
            IClockSnapshot state = _clock.GetState(tournamentId);
            // A clock with no levels is not written and its timestamp is left unchanged.
            if (state.Levels.Count == 0)
            {
                return;
            }

            _savedAt[tournamentId] = _time.GetTimestamp();
            // Negative remaining time is stored as zero, and a clock that is not running is stored
            // as paused.
            await _store.SaveAsync(new TournamentClockState
            {
                TournamentId = tournamentId,
                LevelIndex = state.CurrentLevelIndex,
                RemainingMilliseconds = (long)Math.Max(0, state.Remaining.TotalMilliseconds),
                HasStarted = state.HasStarted,
                IsPaused = state.IsPaused || !state.IsRunning,
                SavedAtUtc = _time.GetUtcNow().UtcDateTime
            }, ct).ConfigureAwait(false);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            // Level ticks and game writes must not be blocked by disk / DB hiccups.
            SaveFailed?.Invoke(this, ex);
        }
        finally
        {
            _saveGate.Release();
        }
    }

    public async Task FlushAsync(CancellationToken ct = default)
    {
        // Copies the keys so that saves adding new tournaments during the loop do not affect the
        // enumeration.
        foreach (int tournamentId in _savedAt.Keys.ToList())
        {
            await SaveNowAsync(tournamentId, ct).ConfigureAwait(false);
        }
    }

    public async Task<bool> RestoreAsync(
        int tournamentId,
        bool tournamentInProgress,
        CancellationToken ct = default)
    {
        if (tournamentId <= 0)
        {
            return false;
        }

        TournamentClockState? saved = await _store.LoadAsync(tournamentId, ct).ConfigureAwait(false);
        // Returns false when nothing was saved; the clock resumes as started only if it had
        // started and the caller says the tournament is in progress.
        return saved is not null && _clock.RestoreFor(
            tournamentId,
            saved.LevelIndex,
            TimeSpan.FromMilliseconds(saved.RemainingMilliseconds),
            saved.HasStarted && tournamentInProgress);
    }
}
