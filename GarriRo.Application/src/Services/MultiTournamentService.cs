using System.Collections.Concurrent;

using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Services;

/// <summary>
/// In-memory registry of running tournaments.
///
/// The GarriRo runtime originally modelled a single global tournament — every SignalR
/// broadcast, every API read, the installed engine and the RebuyScheduler all assumed
/// ONE current tournament. Mega tournaments can overlap, so this service holds N live
/// tournaments keyed by <see cref="Tournament.Id"/> and tracks which one is on "display"
/// (drives the big TS / timer UI feed).
///
/// Deliberately a small, dependable in-memory registry rather than a fan-out of
/// <c>ClockHub</c> + <c>BlindClockEngine</c> + <c>ClockPublisher</c> per tournament: that
/// wiring would multiply the exact broadcast paths that have been a source of subtle
/// <c>Groups.SendAsync</c> races in this codebase. The host registers the tournament it is
/// currently publishing.
/// </summary>
public class MultiTournamentService
{
    private readonly ConcurrentDictionary<int, Tournament> _tournaments = new();
    /// <summary>
    /// Id 0 is reserved to mean "nothing on display", so a tournament whose Id is 0 can be
    /// registered but can never be distinguished from an empty display.
    /// </summary>
    private int _currentId;          // 0 = none on display

    /// <summary>Raised after the display switches to a different tournament.</summary>
    public event EventHandler<int>? TournamentSwitched;
    /// <summary>Raised after a tournament is registered (brought online / started).</summary>
    public event EventHandler<int>? TournamentRegistered;
    /// <summary>Raised after a tournament is unregistered (brought offline / completed).</summary>
    public event EventHandler<int>? TournamentUnregistered;

    /// <summary>All currently registered (live, in-memory) tournaments.</summary>
    public IReadOnlyCollection<Tournament> Active => _tournaments.Values.ToList();

    /// <summary>Number of currently registered tournaments.</summary>
    public int Count => _tournaments.Count;

    /// <summary>The tournament currently on display, or null when none is registered.</summary>
    public int? CurrentTournamentId => _currentId == 0 ? null : _currentId;

    /// <summary>The current tournament on display, or null when none is registered.</summary>
    public Tournament? Current => _currentId != 0 && _tournaments.TryGetValue(_currentId, out var cur)
        ? cur
        : null;

    /// <summary>
    /// Registered tournaments ordered for stable, deterministic iteration/selection by
    /// start time (oldest first), then by id. Callers that pick a
    /// "next"/"default" display tournament should use this rather than <see cref="Active"/>
    /// (ConcurrentDictionary enumeration order is unspecified) so the choice is reproducible.
    /// </summary>
    public IReadOnlyList<Tournament> ActiveOrderedByStart =>
        _tournaments.Values
            .OrderBy(t => t.StartDateTime)
            .ThenBy(t => t.Id)
            .ToList();

    /// <summary>Look up a registered tournament by id; null when not found.</summary>
    public Tournament? TryGet(int tournamentId) =>
        _tournaments.TryGetValue(tournamentId, out var t) ? t : null;

    /// <summary>Whether a tournament with the given id is currently registered.</summary>
    public bool IsRegistered(int tournamentId) => _tournaments.ContainsKey(tournamentId);

    /// <summary>
    /// Register (or re-register / replace) a tournament as live. If no tournament is on
    /// display yet, the just-registered one becomes the current display.
    /// </summary>
    public void Register(Tournament t)
    {
        // Guarding here keeps a null from being stored under key 0 or dereferenced for its Id
        // below.
        if (t is null) throw new ArgumentNullException(nameof(t));
        // Indexer assignment replaces any tournament already registered under the same Id, so
        // re-registering never duplicates an entry and never changes the display.
        _tournaments[t.Id] = t;
        // Only the first registration claims the display; later ones leave the operator's current
        // choice alone.
        if (_currentId == 0)
        {
            _currentId = t.Id;
        }
        TournamentRegistered?.Invoke(this, t.Id);
    }

    /// <summary>
    /// Remove a tournament from the registry. If it was the current display, the display
    /// switches to another registered tournament (or none).
    /// </summary>
    public void Unregister(int tournamentId)
    {
        // Unknown ids are a silent no-op, and no event is raised for them.
        if (_tournaments.TryRemove(tournamentId, out _))
        {
            if (_currentId == tournamentId)
            {
                // Keys enumerate in unspecified order, so the fallback pick is not the
                // start-ordered one; on an empty registry FirstOrDefault yields 0, meaning none on
                // display.
                _currentId = _tournaments.Keys.FirstOrDefault();
            }
            // Raised after the display has already moved, so handlers reading Current see the
            // replacement.
            TournamentUnregistered?.Invoke(this, tournamentId);
        }
    }

    /// <summary>
    /// Switch the display to an active tournament (M2 push-button operator flow).
    /// Returns false when the target is not currently registered.
    /// </summary>
    public bool Switch(int tournamentId)
    {
        // A missing target leaves the display unchanged and raises no event.
        if (!_tournaments.ContainsKey(tournamentId)) return false;
        _currentId = tournamentId;
        // Fires even when the target was already on display.
        TournamentSwitched?.Invoke(this, tournamentId);
        return true;
    }

    /// <summary>
    /// Cycle the display to the next registered tournament (wrapping). Returns false when
    /// no tournament is registered.
    /// </summary>
    public bool SwitchNext()
    {
        // Iterate in a stable, deterministic order (by id) so cycling order
        // is reproducible rather than ConcurrentDictionary-hash-dependent.
        var ids = _tournaments.Keys.OrderBy(k => k).ToList();
        if (ids.Count == 0) return false;

        // Completed/Cancelled tournaments are not rotation candidates (M4); if no other
        // tournament exists, fall back to the full registered set so the operator can still
        // move between whatever runs are registered.
        var live = ids.Where(id => _tournaments[id].Status != TournamentStatus.Finished
                                   && _tournaments[id].Status != TournamentStatus.Cancelled)
                      .ToList();
        // With ids {1,2,3} and 3 completed, candidates are {1,2}; if every tournament is completed
        // or cancelled, all ids remain candidates so cycling still works.
        var candidates = live.Count > 0 ? live : ids;

        // The current id is absent when nothing is on display or the current tournament is
        // completed or cancelled; the next line then restarts at the lowest candidate.
        var idx = candidates.IndexOf(_currentId);
        // Wraps around: with candidates {1,2} and current 2, index 1 gives (1+1)%2 = 0, so 1 is
        // next.
        var nextId = idx < 0 ? candidates[0] : candidates[(idx + 1) % candidates.Count];
        return Switch(nextId);
    }
}
