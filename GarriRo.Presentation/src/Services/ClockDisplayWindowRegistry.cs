/*
 * Keeps the open clock display windows keyed by tournament id and remembers the last one
 * registered, which Current prefers; removing that window by id or by reference clears the memory,
 * so Current falls back to a remaining window.
 */
using GarriRo.Presentation.Views;

namespace GarriRo.Presentation.Services;

/// <summary>
/// The open clock display windows, one per tournament; <see cref="Current"/> is the one opened last.
/// </summary>
public sealed class ClockDisplayWindowRegistry : IClockDisplayWindowRegistry
{
    private readonly Dictionary<int, ClockDisplayWindow> _windows = new();
    private ClockDisplayWindow? _last;

    public ClockDisplayWindow? Current => _last ?? _windows.Values.LastOrDefault();

    public bool IsOpen => Current is not null;

    public IReadOnlyCollection<ClockDisplayWindow> All => _windows.Values.ToList();

    public ClockDisplayWindow? Get(int tournamentId) => _windows.GetValueOrDefault(tournamentId);

    public bool IsOpenFor(int tournamentId) => _windows.ContainsKey(tournamentId);

    public void Register(int tournamentId, ClockDisplayWindow window)
    {
        // A second window for the same tournament replaces the first in the map, without closing
        // it.
        _windows[tournamentId] = window;
        _last = window;
    }

    public void Unregister(int tournamentId)
    {
        if (_windows.Remove(tournamentId, out var window) && ReferenceEquals(window, _last))
            _last = null;
    }

    public void Unregister(ClockDisplayWindow window)
    {
        // The matching keys are copied first, since removing entries while enumerating the
        // dictionary would throw; a window registered under several ids leaves under all of them.
        foreach (var id in _windows.Where(kv => ReferenceEquals(kv.Value, window)).Select(kv => kv.Key).ToList())
            _windows.Remove(id);
        if (ReferenceEquals(window, _last))
            _last = null;
    }
}
