using GarriRo.Domain.Entities;

namespace GarriRo.Application.Services;

/// <summary>
/// Singleton tracker of which <see cref="Tournament"/> is currently bound.
/// Exposes the current <see cref="Tournament"/> instance synchronously and raises
/// <see cref="ActiveChanged"/> when it is switched or cleared.
/// </summary>
public class ActiveTournamentContext
{
    /// <summary>
    /// Null means no tournament is bound. The tournament id, the active flag and the event payload
    /// all read from this one field.
    /// </summary>
    private Tournament? _current;

    /// <summary>The tournament currently bound, or null if none.</summary>
    public Tournament? Current => _current;

    /// <summary>
    /// Convenience accessor for the active tournament's id; equivalent to <c>Current?.Id</c>
    /// without forcing every consumer to null-check the entity.
    /// </summary>
    public int? CurrentId => _current?.Id;

    /// <summary>True if a tournament is currently bound.</summary>
    public bool HasActive => _current != null;

    /// <summary>
    /// Raised when the active tournament changes via <see cref="SetActive"/> or
    /// <see cref="Clear"/>. Payload is the new <see cref="Tournament"/> entity, or null on clear.
    /// </summary>
    public event EventHandler<Tournament?>? ActiveChanged;

    /// <summary>
    /// Set the active tournament. Passing null clears it.
    /// </summary>
    public void SetActive(Tournament? tournament)
    {
        // The field is assigned before the event fires, so handlers that read Current see the new
        // value.
        _current = tournament;
        // The event fires on every call, even when the same tournament or a repeated null is
        // passed. It runs synchronously on the caller's thread.
        ActiveChanged?.Invoke(this, tournament);
    }

    /// <summary>Clear the active tournament context.</summary>
    public void Clear() => SetActive(null);
}
