namespace GarriRo.Application.Services;

/// <summary>
/// Which tournaments are playing hand-for-hand (every table plays one hand at a time, around the bubble).
/// </summary>
public sealed class HandForHandService
{
    private readonly HashSet<int> _active = new();
    private readonly object _lock = new();

    public bool IsActive(int tournamentId)
    {
        lock (_lock) return _active.Contains(tournamentId);
    }

    public void Start(int tournamentId)
    {
        lock (_lock) _active.Add(tournamentId);
    }

    public void Stop(int tournamentId)
    {
        lock (_lock) _active.Remove(tournamentId);
    }
}
