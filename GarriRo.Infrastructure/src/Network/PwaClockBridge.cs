/*
 * Turns the clock service's tick, level-change and start events into SignalR pushes for whichever
 * tournament is currently active. Start subscribes the three handlers and Dispose removes them,
 * with a flag so that repeat calls do nothing. Every handler returns early when no tournament is
 * active. Each network or recording step sits in its own try/catch, so a failing push never
 * escapes into the clock's event raising.
 */
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Network;

/// <summary>
/// Subscribes to IClockService events and pushes updates over SignalR
/// to all connected PWA clients on the active tournament.
/// </summary>
public class PwaClockBridge : IDisposable
{
    private readonly IClockService _clock;
    private readonly ActiveTournamentContext _ctx;
    private readonly PwaBroadcasters _pwa;
    private readonly IHandHistoryRecorder? _history;
    /// <summary>
    /// True while the handlers are attached, so Start and Dispose can each be called more than once
    /// safely, and Start after Dispose subscribes again.
    /// </summary>
    private bool _started;

    public PwaClockBridge(IClockService clock, ActiveTournamentContext ctx, PwaBroadcasters pwa, IHandHistoryRecorder? history = null)
    {
        _clock = clock;
        _ctx = ctx;
        _pwa = pwa;
        _history = history;
    }

    public void Start()
    {
        if (_started) return;
        _clock.Tick += OnTick;
        _clock.LevelChanged += OnLevelChanged;
        _clock.Started += OnStarted;
        _started = true;
    }

    public void Dispose()
    {
        if (!_started) return;
        _clock.Tick -= OnTick;
        _clock.LevelChanged -= OnLevelChanged;
        _clock.Started -= OnStarted;
        _started = false;
    }

    private async void OnTick(object? sender, EventArgs e)
    {
        // Timer updates are dropped while no tournament is active.
        if (_ctx.CurrentId is not { } id) return;
        var rem = _clock.Remaining;
        var curLevel = _clock.CurrentLevel;
        // Progress is the share of the level already played, as a whole percent. For a 20-minute
        // level with 15:00 left: total 1200 s, elapsed 300 s, and 100*300/1200 = 25. Integer
        // division truncates, and the clamp keeps the value within 0–100.
        var totalSeconds = curLevel != null ? curLevel.DurationMinutes * 60 : 0;
        var elapsed = totalSeconds - (int)rem.TotalSeconds;
        var progress = totalSeconds > 0 ? Math.Clamp(100 * elapsed / totalSeconds, 0, 100) : 0;
        // Minutes are not wrapped into hours, so 75 min 5 s left reads "75:05".
        var timeText = $"{(int)rem.TotalMinutes:D2}:{rem.Seconds:D2}";
        try
        {
            await _pwa.BroadcastTimerAsync(id, timeText, progress);
        }
        catch { /* don't crash the timer on broadcast error */ }
    }

    private async void OnLevelChanged(object? sender, BlindLevel lvl)
    {
        if (_ctx.CurrentId is not { } id) return;
        var blindsText = $"{lvl.SmallBlind}/{lvl.BigBlind}";
        // When there is no next level, "—" is sent as its text.
        var next = _clock.NextLevel;
        // "Before" in the notice is the last level played ahead of this one, breaks skipped.
        var before = _clock.Levels.Take(_clock.CurrentLevelIndex).LastOrDefault(l => !l.IsBreak);
        var nextText = next is { } nl
            ? $"{nl.SmallBlind}/{nl.BigBlind}"
            : "—";
        // The blinds push, the history record and the notification each have their own try block,
        // so a failure in one does not skip the later steps.
        try
        {
            await _pwa.BroadcastBlindsAsync(id, blindsText, nextText, lvl.LevelNumber);
        }
        catch { }

        try
        {
            // Breaks are recorded as BreakStarted and ordinary levels as LevelChanged, both with
            // the level number.
            if (_history is not null)
                await _history.RecordAsync(new HandHistoryEvent
                {
                    TournamentId = id,
                    Type = lvl.IsBreak ? HandHistoryEventTypes.BreakStarted : HandHistoryEventTypes.LevelChanged,
                    Level = lvl.LevelNumber,
                });
        }
        catch { }

        // Fire a visible notification on level change so the tournament
        // page can surface it to the players.
        try
        {
            // Breaks get a hall-category notice with their length; other levels get a
            // levels-category notice with the new blinds.
            if (lvl.IsBreak)
            {
                await _pwa.BroadcastNotificationAsync(id,
                    Strings.TournamentBreakTitle,
                    Strings.TournamentBreakBodyFormat(lvl.DurationMinutes),
                    NotificationCategories.Sala);
            }
            else
            {
                // The previous-blinds suffix is left empty when no earlier non-break level exists,
                // as on the first level.
                var prev = before is { } pv
                    ? Strings.TournamentPreviousBlindsFormat(pv.SmallBlind, pv.BigBlind)
                    : "";
                await _pwa.BroadcastNotificationAsync(id,
                    Strings.TournamentLevelChangedTitleFormat(lvl.LevelNumber),
                    Strings.TournamentNewBlindsFormat(blindsText) + prev,
                    NotificationCategories.Niveles);
            }
        }
        catch { }
    }

    /// <summary>
    /// Sends the tournament-started notice to the active tournament's group.
    /// </summary>
    private async void OnStarted(object? sender, EventArgs e)
    {
        if (_ctx.CurrentId is not { } id) return;
        try
        {
            await _pwa.BroadcastNotificationAsync(id,
                Strings.TournamentStartedTitle,
                Strings.TournamentStartedBody,
                NotificationCategories.Sala);
        }
        catch { }
    }
}
