/*
 * Runs a separate blind-level countdown for each tournament id, all advanced by one background
 * loop, while the plain properties, commands and events act on whichever tournament the active
 * context points to. Each tournament's levels, index, remaining time and run/pause flags live in a
 * private state object with its own lock. The states live in a dictionary behind a second lock.
 * Every mutation happens under the state's lock, and elapsed wall-clock time is charged through
 * AdvanceIfRunning before a pause, stop or structure change. Events and announcements are raised
 * only after the lock is released, using a TickResult captured inside it.
 */
using System.Collections.Generic;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Services;

/// <summary>
/// Timer kimliklendirilmiş: her turnuvanın kendi zamanlayıcı durumu (seviyeleri,
/// kalan süresi, devam/duraklat evresi) vardır. Tek bir arka plan döngüsü her saniye
/// çalışan TÜM turnuvaları ilerletir; böylece bir turnuva sahnede olmasa da zamanlayıcısı sayar.
/// </summary>
public class ClockService : IClockService, IDisposable
{
    /// <summary>
    /// Keyed by tournament id; id 0 stands for "no active tournament". Entries are only added,
    /// through GetOrCreate, never removed.
    /// </summary>
    private readonly Dictionary<int, TournamentTimerState> _states = new();
    private readonly IAudioService? _audio;
    private readonly ActiveTournamentContext _active;
    private readonly object _statesLock = new();
    /// <summary>
    /// Supplies both the loop delay and the timestamps for elapsed time, so a fake provider can
    /// drive the countdown in tests.
    /// </summary>
    private readonly TimeProvider _timeProvider;
    private readonly CancellationTokenSource _cts = new();
    private readonly Task _loopTask;

    /// Aktif turnuva
    private TournamentTimerState Active => GetOrCreate(_active.CurrentId ?? 0);

    /// <summary>Üretim constructor'ı: 1 saniyelik arka plan döngüsünü BAŞLATIR (varsayılan davranış).</summary>
    public ClockService(ActiveTournamentContext? ctx = null, IAudioService? audio = null,
        TimeProvider? timeProvider = null, BlindStructureChanges? structures = null)
        : this(ctx, audio, timeProvider ?? TimeProvider.System, autostart: true)
    {
        // Optional; when given, saving a blind structure pushes the new levels into every
        // tournament that loaded that template.
        if (structures != null)
        {
            structures.Saved += OnStructureSaved;
        }
    }

    /// <summary>Arka plan döngüsü manuel çalıştırılabilsin diye test seviyesi.</summary>
    internal ClockService(ActiveTournamentContext? ctx, IAudioService? audio,
        TimeProvider timeProvider, bool autostart)
    {
        _active   = ctx ?? new ActiveTournamentContext();
        _audio    = audio;
        _timeProvider = timeProvider;
        _active.ActiveChanged += OnActiveTournamentChanged;
        // With autostart false no loop runs and time only advances when TickOnce is called by
        // hand.
        _loopTask = autostart ? Task.Run(() => RunLoopAsync(_cts.Token)) : Task.CompletedTask;
    }

    /// <summary>Aktif turnuva değişince geriye dönük bildirim (timer kendi Levels/Remaining'ini zaten taşıyor).</summary>
    private void OnActiveTournamentChanged(object? sender, Tournament? tournament)
    {
        // Replays the current picture of the newly active tournament so listeners of the untyped
        // events can redraw without waiting for the next second.
        Tick?.Invoke(this, EventArgs.Empty);
        var level = Active.CurrentLevel;
        if (level != null)
            LevelChanged?.Invoke(this, level);

        // A paused tournament still has IsRunning true, so IsPaused is checked first to report
        // Paused rather than Started.
        if (Active.IsPaused)
            Paused?.Invoke(this, EventArgs.Empty);
        else if (Active.IsRunning)
            Started?.Invoke(this, EventArgs.Empty);
    }

    private TournamentTimerState GetOrCreate(int tournamentId)
    {
        lock (_statesLock)
        {
            // Creates an empty state on first request, so querying or commanding an unknown id
            // never fails; it yields no levels and zero remaining.
            if (!_states.TryGetValue(tournamentId, out var state))
            {
                state = new TournamentTimerState(tournamentId);
                _states[tournamentId] = state;
            }
            return state;
        }
    }

    public IReadOnlyList<BlindLevel> Levels       => Active.Levels;
    public int  CurrentLevelIndex                 => Active.CurrentIndex;
    public BlindLevel? CurrentLevel
    {
        get
        {
            var state = Active;
            // Bounds-checked because the state starts with an empty level list, giving null until
            // levels are loaded.
            return state.CurrentIndex >= 0 && state.CurrentIndex < state.Levels.Count
                ? state.Levels[state.CurrentIndex]
                : null;
        }
    }

    public BlindLevel? NextLevel
    {
        get
        {
            var state = Active;
            // Null on the last level or when nothing is loaded.
            return state.CurrentIndex + 1 < state.Levels.Count ? state.Levels[state.CurrentIndex + 1] : null;
        }
    }

    public TimeSpan Remaining
    {
        // Read under the state's lock because the loop thread rewrites Remaining on each tick.
        get { var state = Active; lock (state.Lock) return state.Remaining; }
    }

    public bool IsRunning => Active.IsRunning;
    public bool IsPaused => Active.IsPaused;

    public event EventHandler? Tick;
    public event EventHandler<BlindLevel>? LevelChanged;
    public event EventHandler? Started;
    public event EventHandler? Paused;
    public event EventHandler? Resumed;
    public event EventHandler<int>? TickForTournament;
    public event EventHandler<(int TournamentId, BlindLevel Level)>? LevelChangedForTournament;
    public event EventHandler<int>? StartedForTournament;
    public event EventHandler<int>? PausedForTournament;
    public event EventHandler<int>? ResumedForTournament;
    public event EventHandler<int>? RemainingAdjustedForTournament;

    /// <summary>
    /// Unconditional reload onto level 0 at full duration; run/pause flags and HasEverStarted are
    /// left as they were.
    /// </summary>
    public void Load(IReadOnlyList<BlindLevel> levels)
    {
        var state = Active;
        lock (state.Lock)
        {
            state.Levels = DeepCopyLevels(levels);
            state.CurrentIndex = 0;
            state.Remaining = TimeSpan.FromMinutes(state.Levels.Count > 0 ? state.Levels[0].DurationMinutes : 0);
            // Cleared so ReplaceTemplateLevels never touches a structure loaded this way and
            // LoadIfChanged always reloads next time.
            state.BlindTemplateIdLoaded = null;
            ResetTickBaseline(state);
        }
    }

    /// <summary>
    /// Aynı şablonun değişmemiş yapısını YENİDEN YÜKLEMEZ: aynı şablon aynı yapıyla
    /// geldiğinde hiçbir şey yapmıyoruz, devam etmekte olan düzey korunur.
    /// Turnuva daha hiç başlamadıysa levels[0]'dan tam süreyle başlanır.
    /// Başlamış bir turnuvada yapı DEĞİŞİRSE mevcut seviyede geçen süre korunarak
    /// yeni yapıya geçilir.
    /// </summary>
    public void LoadIfChanged(int? blindTemplateId, IReadOnlyList<BlindLevel> levels)
    {
        var state = Active;
        // The outcome of advancing is stored here and raised after the lock is released.
        TickResult notification = default;
        bool hasNotification = false;

        lock (state.Lock)
        {
            // The short-circuit needs a non-null stored template id equal to the given one; a null
            // blindTemplateId therefore never matches and always reloads.
            if (state.Levels.Count > 0
                && state.BlindTemplateIdLoaded is { } loaded
                && loaded == blindTemplateId
                && SequenceEqual(state.Levels, levels))
                return;

            // Once a tournament has started, the structure is swapped but the position is kept;
            // time is charged first so the elapsed amount used below is current up to this moment.
            if (state.HasEverStarted && state.Levels.Count > 0 && levels.Count > 0)
            {
                notification = AdvanceIfRunning(state);
                ApplyTemplateLevels(state, levels);
                state.BlindTemplateIdLoaded = blindTemplateId;
                hasNotification = true;
            }
            else
            {
                state.Levels = DeepCopyLevels(levels);
                state.CurrentIndex = 0;
                state.Remaining = TimeSpan.FromMinutes(state.Levels.Count > 0 ? state.Levels[0].DurationMinutes : 0);
                state.BlindTemplateIdLoaded = blindTemplateId;
                // A not-yet-started tournament, or a switch to or from an empty list, restarts
                // cleanly from the first level.
                state.HasEverStarted = false;
                ResetTickBaseline(state);
            }
        }

        if (hasNotification)
            NotifyNotification(state, notification);
    }

    public void ReplaceTemplateLevels(int templateId, IReadOnlyList<BlindLevel> levels)
    {
        // An empty structure is ignored rather than leaving running timers with no levels.
        if (levels.Count == 0)
            return;

        List<TournamentTimerState> candidates;
        // The states are copied under the dictionary lock, then each state is locked on its own,
        // so the two locks are never held together.
        lock (_statesLock)
            candidates = [.. _states.Values];

        foreach (var state in candidates)
        {
            TickResult notification = default;
            lock (state.Lock)
            {
                // Only tournaments showing this template with a different structure are touched;
                // the comparison ignores level and template ids.
                if (state.BlindTemplateIdLoaded != templateId
                    || state.Levels.Count == 0
                    || SequenceEqual(state.Levels, levels))
                    continue;

                notification = AdvanceIfRunning(state);
                if (state.HasEverStarted)
                {
                    ApplyTemplateLevels(state, levels);
                }
                else
                {
                    state.Levels = DeepCopyLevels(levels);
                    state.CurrentIndex = 0;
                    // Safe to index because levels was checked to be non-empty above.
                    state.Remaining = TimeSpan.FromMinutes(state.Levels[0].DurationMinutes);
                    ResetTickBaseline(state);
                }
            }
            NotifyNotification(state, notification);
        }
    }

    /// <summary>
    /// Yapı değişikliğini geçen süreyi koruyarak uygular: mevcut seviyede geçen süre
    /// hedef seviyenin süresinden düşülür, kalan süre sıfır ile seviye süresi arasına
    /// sıkıştırılır. Yalnızca bu tournament'ı etkiler.
    /// </summary>
    private static void ApplyTemplateLevels(TournamentTimerState state, IReadOnlyList<BlindLevel> levels)
    {
        // Worked case: current level 20 minutes with 15 remaining gives 5 elapsed; if the same
        // index now lasts 10 minutes, 5 remain, and if it lasts 3, remaining is clamped to zero
        // and the next tick moves on.
        var currentLevel = state.CurrentLevel;
        var elapsed = currentLevel != null
            ? TimeSpan.FromMinutes(Math.Max(0, currentLevel.DurationMinutes)) - state.Remaining
            : TimeSpan.Zero;
        if (elapsed < TimeSpan.Zero)
            elapsed = TimeSpan.Zero;

        state.Levels = DeepCopyLevels(levels);
        // If the new structure is shorter, the index falls back to its last level; for example
        // index 7 with 5 levels becomes 4.
        state.CurrentIndex = Math.Clamp(state.CurrentIndex, 0, state.Levels.Count - 1);
        var target = TimeSpan.FromMinutes(Math.Max(0, state.Levels[state.CurrentIndex].DurationMinutes));
        var remaining = target - elapsed;
        state.Remaining = remaining < TimeSpan.Zero
            ? TimeSpan.Zero
            : (remaining > target ? target : remaining);
        // Suppresses the one-minute announcement when the adjusted time already lies inside the
        // last minute.
        state.MinuteWarningSent = state.Remaining <= TimeSpan.FromMinutes(1);
    }

    private void NotifyNotification(TournamentTimerState state, TickResult notification)
    {
        // Notify does nothing for a default TickResult, but Tick and TickForTournament are still
        // raised so displays pick up the new structure.
        Notify(state, notification);
        if (state.TournamentId == (_active.CurrentId ?? 0))
            Tick?.Invoke(this, EventArgs.Empty);
        TickForTournament?.Invoke(this, state.TournamentId);
    }

    /// <summary>
    /// Copies every level, so later edits to the caller's objects cannot alter a running timer.
    /// </summary>
    private static List<BlindLevel> DeepCopyLevels(IEnumerable<BlindLevel> levels) =>
        levels.Select(level => new BlindLevel
        {
            Id = level.Id,
            TemplateId = level.TemplateId,
            LevelNumber = level.LevelNumber,
            SmallBlind = level.SmallBlind,
            BigBlind = level.BigBlind,
            Ante = level.Ante,
            BBAnte = level.BBAnte,
            DurationMinutes = level.DurationMinutes,
            IsBreak = level.IsBreak
        }).ToList();

    /// <summary>
    /// Compares only gameplay fields in order; Id and TemplateId are ignored, so the same structure
    /// saved under new ids counts as unchanged.
    /// </summary>
    private static bool SequenceEqual(IReadOnlyList<BlindLevel> a, IReadOnlyList<BlindLevel> b)
    {
        if (a.Count != b.Count) return false;
        for (var i = 0; i < a.Count; i++)
        {
            var x = a[i];
            var y = b[i];
            if (x.LevelNumber != y.LevelNumber
                || x.SmallBlind != y.SmallBlind
                || x.BigBlind != y.BigBlind
                || x.Ante != y.Ante
                || x.BBAnte != y.BBAnte
                || x.DurationMinutes != y.DurationMinutes
                || x.IsBreak != y.IsBreak)
                return false;
        }
        return true;
    }

    public Task StartAsync(CancellationToken ct = default)
    {
        var state = Active;
        lock (state.Lock)
        {
            // Starting an already running (including paused) clock or one with no levels is a
            // no-op.
            if (state.IsRunning || state.Levels.Count == 0)
                return Task.CompletedTask;

            // The shuffle-up announcement plays only on the very first start; restarting after
            // StopAsync keeps HasEverStarted and stays silent.
            var firstStart = !state.HasEverStarted;
            state.IsRunning = true;
            state.IsPaused  = false;
            state.HasEverStarted = true;
            // Restarts the elapsed-time measurement so time spent stopped is not subtracted.
            ResetTickBaseline(state);

            if (firstStart)
                _audio?.AnnounceAsync(AnnouncementType.ShuffleUpAndDeal);
        }

        Started?.Invoke(this, EventArgs.Empty);
        StartedForTournament?.Invoke(this, state.TournamentId);
        return Task.CompletedTask;
    }

    public Task PauseAsync()
    {
        var state = Active;
        TickResult notification;
        lock (state.Lock)
        {
            if (!state.IsRunning || state.IsPaused)
                return Task.CompletedTask;
            // Time up to the pause is charged first, which may itself finish a level and raise its
            // events.
            notification = AdvanceIfRunning(state);
            state.IsPaused = true;
        }

        Notify(state, notification);
        Paused?.Invoke(this, EventArgs.Empty);
        PausedForTournament?.Invoke(this, state.TournamentId);
        _audio?.AnnounceAsync(AnnouncementType.Pause);
        return Task.CompletedTask;
    }

    public void Resume()
    {
        var state = Active;
        lock (state.Lock)
        {
            if (!state.IsPaused)
                return;
            state.IsPaused = false;
            // Moving the baseline to now is what keeps the paused interval from being deducted on
            // the next tick.
            state.LastTimestamp = _timeProvider.GetTimestamp();
        }

        Resumed?.Invoke(this, EventArgs.Empty);
        ResumedForTournament?.Invoke(this, state.TournamentId);
        _audio?.AnnounceAsync(AnnouncementType.Resume);
    }

    public Task StopAsync()
    {
        var state = Active;
        TickResult notification;
        lock (state.Lock)
        {
            if (!state.IsRunning)
                return Task.CompletedTask;
            // Charges time up to the stop; the level position and remaining time are kept, and
            // listeners receive the Paused events.
            notification = AdvanceIfRunning(state);
            state.IsRunning = false;
            state.IsPaused  = false;
        }

        Notify(state, notification);
        Paused?.Invoke(this, EventArgs.Empty);
        PausedForTournament?.Invoke(this, state.TournamentId);
        return Task.CompletedTask;
    }

    public void SetRemaining(TimeSpan remaining)
    {
        SetRemainingFor(_active.CurrentId ?? 0, remaining);
    }

    /// <summary>
    /// Returns the value actually stored after clamping, which can differ from the request.
    /// </summary>
    public TimeSpan SetRemainingFor(int tournamentId, TimeSpan remaining)
    {
        var state = GetOrCreate(tournamentId);
        lock (state.Lock)
        {
            remaining = NormalizeRemaining(state, remaining);
            state.Remaining = remaining;
            ResetTickBaseline(state);
        }

        if (state.TournamentId == (_active.CurrentId ?? 0))
            Tick?.Invoke(this, EventArgs.Empty);
        TickForTournament?.Invoke(this, state.TournamentId);
        RemainingAdjustedForTournament?.Invoke(this, state.TournamentId);
        return remaining;
    }

    /// <summary>
    /// Rebuilds a saved position only into a tournament that has levels and has never started or
    /// run; otherwise returns false and changes nothing.
    /// </summary>
    public bool RestoreFor(int tournamentId, int levelIndex, TimeSpan remaining, bool started)
    {
        var state = GetOrCreate(tournamentId);
        lock (state.Lock)
        {
            if (state.Levels.Count == 0 || state.HasEverStarted || state.IsRunning)
                return false;

            state.CurrentIndex = Math.Clamp(levelIndex, 0, state.Levels.Count - 1);
            state.Remaining = NormalizeRemaining(state, remaining);
            // A restored started tournament comes back running but paused, so nothing is deducted
            // until it is resumed.
            if (started)
            {
                state.IsRunning = true;
                state.IsPaused = true;
                state.HasEverStarted = true;
            }

            ResetTickBaseline(state);
        }

        bool active = state.TournamentId == (_active.CurrentId ?? 0);
        if (active)
            Tick?.Invoke(this, EventArgs.Empty);
        TickForTournament?.Invoke(this, state.TournamentId);

        if (started)
        {
            if (active)
                Paused?.Invoke(this, EventArgs.Empty);
            PausedForTournament?.Invoke(this, state.TournamentId);
        }

        return true;
    }

    private static TimeSpan NormalizeRemaining(TournamentTimerState state, TimeSpan remaining)
    {
        // Caps at the current level's full duration, or at 99:59 when no level is loaded; for
        // example 25 minutes on a 20-minute level becomes 20, and a negative value becomes zero.
        TimeSpan maximum = state.CurrentLevel is { } level
            ? TimeSpan.FromMinutes(Math.Max(0, level.DurationMinutes))
            : TimeSpan.FromMinutes(99) + TimeSpan.FromSeconds(59);

        if (remaining < TimeSpan.Zero)
            return TimeSpan.Zero;
        return remaining > maximum ? maximum : remaining;
    }

    public bool GoToNextLevel()
    {
        var state = Active;
        BlindLevel? newLevel = null;

        lock (state.Lock)
        {
            // Already on the last level: nothing changes and false is returned.
            if (state.CurrentIndex + 1 >= state.Levels.Count)
                return false;

            state.CurrentIndex++;
            // A manual jump always starts the level at its full duration, unlike automatic
            // rollover, which carries overshoot.
            state.Remaining = TimeSpan.FromMinutes(state.Levels[state.CurrentIndex].DurationMinutes);
            ResetTickBaseline(state);
            newLevel = state.Levels[state.CurrentIndex];
        }

        LevelChanged?.Invoke(this, newLevel!);
        LevelChangedForTournament?.Invoke(this, (state.TournamentId, newLevel!));
        _audio?.AnnounceAsync(AnnouncementType.LevelChange);
        return true;
    }

    public bool GoToPreviousLevel()
    {
        var state = Active;
        BlindLevel? newLevel = null;

        lock (state.Lock)
        {
            // At the first level, or with nothing loaded, stepping back is refused.
            if (state.CurrentIndex <= 0)
                return false;

            state.CurrentIndex--;
            state.Remaining = TimeSpan.FromMinutes(state.Levels[state.CurrentIndex].DurationMinutes);
            ResetTickBaseline(state);
            newLevel = state.Levels[state.CurrentIndex];
        }

        LevelChanged?.Invoke(this, newLevel!);
        LevelChangedForTournament?.Invoke(this, (state.TournamentId, newLevel!));
        return true;
    }

    /// <summary>
    /// Same as PauseAsync but for any tournament id, without the pause announcement; the untyped
    /// Paused event fires only when that id is active.
    /// </summary>
    public Task PauseForAsync(int tournamentId)
    {
        var state = GetOrCreate(tournamentId);
        bool pausedNow = false;
        TickResult notification = default;
        lock (state.Lock)
        {
            if (state.IsRunning && !state.IsPaused)
            {
                notification = AdvanceIfRunning(state);
                state.IsPaused = true;
                pausedNow = true;
            }
        }
        if (pausedNow)
        {
            Notify(state, notification);
            PausedForTournament?.Invoke(this, tournamentId);
            if (_active.CurrentId == tournamentId)
                Paused?.Invoke(this, EventArgs.Empty);
        }
        return Task.CompletedTask;
    }

    /// <summary>
    /// Only checks IsPaused, so it also clears a pause restored by RestoreFor; no announcement is
    /// made here.
    /// </summary>
    public void ResumeFor(int tournamentId)
    {
        var state = GetOrCreate(tournamentId);
        bool resumedNow = false;
        lock (state.Lock)
        {
            if (state.IsPaused)
            {
                state.LastTimestamp = _timeProvider.GetTimestamp();
                state.IsPaused = false;
                resumedNow = true;
            }
        }
        if (resumedNow)
        {
            ResumedForTournament?.Invoke(this, tournamentId);
            if (_active.CurrentId == tournamentId)
                Resumed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Stops any running tournament by id, paused or not, reporting it through the Paused events
    /// like StopAsync.
    /// </summary>
    public Task StopForAsync(int tournamentId)
    {
        var state = GetOrCreate(tournamentId);
        bool stoppedNow = false;
        TickResult notification = default;
        lock (state.Lock)
        {
            if (state.IsRunning)
            {
                notification = AdvanceIfRunning(state);
                state.IsRunning = false;
                state.IsPaused = false;
                stoppedNow = true;
            }
        }
        if (stoppedNow)
        {
            Notify(state, notification);
            PausedForTournament?.Invoke(this, tournamentId);
            if (_active.CurrentId == tournamentId)
                Paused?.Invoke(this, EventArgs.Empty);
        }
        return Task.CompletedTask;
    }

    /// <summary>
    /// Immutable view handed out by GetState so callers can read a tournament without holding its
    /// lock.
    /// </summary>
    private sealed class TournamentSnapshot : IClockSnapshot
    {
        public int TournamentId { get; }
        public IReadOnlyList<BlindLevel> Levels { get; }
        public int CurrentLevelIndex { get; }
        public BlindLevel? CurrentLevel => CurrentLevelIndex >= 0 && CurrentLevelIndex < Levels.Count
            ? Levels[CurrentLevelIndex] : null;
        public BlindLevel? NextLevel => CurrentLevelIndex + 1 < Levels.Count ? Levels[CurrentLevelIndex + 1] : null;
        public TimeSpan Remaining { get; }
        public bool IsRunning { get; }
        public bool IsPaused { get; }
        public bool HasStarted { get; }

        public TournamentSnapshot(int tournamentId, IReadOnlyList<BlindLevel> levels, int currentLevelIndex,
            TimeSpan remaining, bool isRunning, bool isPaused, bool hasStarted)
        {
            TournamentId = tournamentId;
            Levels = levels;
            CurrentLevelIndex = currentLevelIndex;
            Remaining = remaining;
            IsRunning = isRunning;
            IsPaused = isPaused;
            HasStarted = hasStarted;
        }
    }

    public IClockSnapshot GetState(int tournamentId)
    {
        var state = GetOrCreate(tournamentId);
        // The list is copied, but the level objects inside it are shared with the state.
        lock (state.Lock)
            return new TournamentSnapshot(state.TournamentId, new List<BlindLevel>(state.Levels),
                state.CurrentIndex, state.Remaining, state.IsRunning, state.IsPaused, state.HasEverStarted);
    }

    // -------------------------------------------------------
    // Arka plan döngüsü: her saniye tüm turnuvaları ilerletir.
    // Wall-clock referanslı geri sayım; her tick önceki zamandan geçen
    // GERÇEK süre kadar düşer (sabit 1 sn değil) — zaman kaymaz.
    // -------------------------------------------------------
    private async Task RunLoopAsync(CancellationToken ct)
    {
        while (!ct.IsCancellationRequested)
        {
            try
            {
                // Waiting through the TimeProvider lets a fake clock drive the loop; the real
                // amount deducted is measured separately in AdvanceIfRunning.
                await Task.Delay(TimeSpan.FromSeconds(1), _timeProvider, ct);
            }
            catch (OperationCanceledException) when (ct.IsCancellationRequested)
            {
                // normal kapanış
                return;
            }
            TickOnce();
        }
    }

    /// Döngüden bir tetiklenme — TIMER YOKKEN (constructor) TEST'ten manuel çağrılır.
    internal void TickOnce()
    {
        List<TournamentTimerState> states;
        // Tournaments created during this pass are picked up on the next one.
        lock (_statesLock)
            states = [.. _states.Values];

        foreach (var state in states)
        {
            TickResult result;
            lock (state.Lock)
            {
                result = AdvanceIfRunning(state);
            }
            // Raised after the state's lock is released, so handlers can call back into the clock.
            Notify(state, result);
        }
    }

    private void ResetTickBaseline(TournamentTimerState state)
    {
        state.LastTimestamp = _timeProvider.GetTimestamp();
        // A level entered or set with a minute or less left is marked as already warned, so no
        // late warning follows.
        state.MinuteWarningSent = state.Remaining <= TimeSpan.FromMinutes(1);
    }

    /// <summary>
    /// Kilit ALTINDA çağrılır: gerçekten geçen süreyle (wall-clock) state'in durumunu
    /// tazeliyor, LevelChanged/Tick event'leri kilidin dışında state.Lock'ın DIŞINDAN
    /// atılıyor (UI okuyınca kilitli durum okuyamasın).
    /// </summary>
    private TickResult AdvanceIfRunning(TournamentTimerState state)
    {
        // A stopped or paused clock does not move its baseline here; Start, Resume and the reset
        // helpers do that instead.
        if (!state.IsRunning || state.IsPaused)
            return default;

        var now = _timeProvider.GetTimestamp();
        var elapsed = _timeProvider.GetElapsedTime(state.LastTimestamp, now);
        state.LastTimestamp = now;
        // A zero or negative interval reports no change, so no events follow.
        if (elapsed <= TimeSpan.Zero)
            return default;

        var before = state.Remaining;
        state.Remaining -= elapsed;

        BlindLevel? newLevel = null;
        // Overshoot rolls into following levels; with 30 seconds left and 90 seconds elapsed, a
        // next level of 10 minutes is entered with 9 minutes left. Zero-length levels add nothing
        // and the loop moves on again.
        while (state.Remaining <= TimeSpan.Zero)
        {
            if (state.CurrentIndex + 1 >= state.Levels.Count)
            {
                // Running out on the last level stops the clock at zero instead of going negative.
                state.IsRunning = false;
                state.Remaining = TimeSpan.Zero;
                break;
            }
            state.CurrentIndex++;
            newLevel = state.Levels[state.CurrentIndex];
            state.Remaining += TimeSpan.FromMinutes(Math.Max(0, newLevel.DurationMinutes));
            state.MinuteWarningSent = false;
        }

        // Warns only when this tick crosses the one-minute mark on the same level; for example 70
        // seconds before and 59 after, never on a tick that changed level.
        bool warn = newLevel == null
                    && !state.MinuteWarningSent
                    && before > TimeSpan.FromMinutes(1)
                    && state.Remaining <= TimeSpan.FromMinutes(1)
                    && state.Remaining > TimeSpan.Zero;
        // After a rollover that lands within the final minute, the warning is marked as sent so it
        // is not spoken late.
        if (warn || (newLevel != null && state.Remaining <= TimeSpan.FromMinutes(1)))
            state.MinuteWarningSent = true;

        // Only the last level entered is reported, even when several were passed in one tick.
        return new TickResult(Changed: true, Level: newLevel, Warn: warn);
    }

    private void Notify(TournamentTimerState state, TickResult result)
    {
        if (!result.Changed)
            return;

        // Audio and the untyped events follow only the active tournament; the per-tournament
        // events below fire for every one.
        if (state.TournamentId == (_active.CurrentId ?? 0))
        {
            if (result.Level != null)
            {
                LevelChanged?.Invoke(this, result.Level);
                _audio?.AnnounceAsync(AnnouncementType.LevelChange);
            }
            else if (result.Warn)
            {
                _audio?.AnnounceAsync(AnnouncementType.LevelChangeSoon);
            }
            Tick?.Invoke(this, EventArgs.Empty);
        }

        if (result.Level != null)
            LevelChangedForTournament?.Invoke(this, (state.TournamentId, result.Level));
        TickForTournament?.Invoke(this, state.TournamentId);
    }

    public void Dispose()
    {
        _active.ActiveChanged -= OnActiveTournamentChanged;
        _cts.Cancel();
        // Waits at most half a second for the loop to end, and any error from it is swallowed.
        try { _loopTask.Wait(500); } catch { /* kapanışta sessizce geç */ }
        _cts.Dispose();
    }

    /// <summary>
    /// TournamentTimerState'in ZMANLAYICI içindeki gizli yapısı: birlikte okunup
    /// aynı tick içinde mutate edilen alanlar tek bir nesnenin içinde (no shared ref escape).
    /// </summary>
    private sealed class TournamentTimerState
    {
        public int TournamentId { get; }

        /// <summary>
        /// Replaced as a whole list, never edited in place, so a snapshot's copy stays stable.
        /// </summary>
        public List<BlindLevel> Levels = new();
        public int CurrentIndex;
        public TimeSpan Remaining;
        public bool IsRunning;
        public bool IsPaused;
        public bool HasEverStarted;
        /// <summary>
        /// Template whose structure is loaded; null after Load, so template updates skip that
        /// tournament.
        /// </summary>
        public int? BlindTemplateIdLoaded;
        /// <summary>
        /// TimeProvider timestamp from which the next elapsed interval is measured.
        /// </summary>
        public long LastTimestamp;
        public bool MinuteWarningSent;
        /// <summary>
        /// Guards every field above; events must not be raised while it is held.
        /// </summary>
        public readonly object Lock = new();

        public TournamentTimerState(int tournamentId) => TournamentId = tournamentId;

        public BlindLevel? CurrentLevel =>
            CurrentIndex >= 0 && CurrentIndex < Levels.Count ? Levels[CurrentIndex] : null;
    }

    /// <summary>
    /// Changed is true whenever running time was actually deducted; Level is set only when the tick
    /// moved to a new level.
    /// </summary>
    private readonly record struct TickResult(bool Changed, BlindLevel? Level, bool Warn);

    private void OnStructureSaved(object? sender, (int TemplateId, IReadOnlyList<BlindLevel> Levels) e)
        => ReplaceTemplateLevels(e.TemplateId, e.Levels);
}
