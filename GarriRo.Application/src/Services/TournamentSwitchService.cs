namespace GarriRo.Application.Services;

/// <summary>
/// Display-switch wrapper around <see cref="MultiTournamentService"/> (M2 / STORY-MULTITOURNAMENT).
///
/// Drives the operator push-button tournament switch flow: advances to the next registered
/// tournament and tells interested parties (the API/hub push path) to re-broadcast the new
/// display's live state so TS / Clock / TV update without a refresh.
/// </summary>
public class TournamentSwitchService
{
    private readonly MultiTournamentService _multi;
    private readonly ActiveTournamentContext _activeCtx;

    public TournamentSwitchService(MultiTournamentService multi, ActiveTournamentContext activeCtx)
    {
        _multi = multi;
        _activeCtx = activeCtx;
    }

    /// <summary>
    /// Raised after a switch with the newly-displayed tournament id, so the API layer can
    /// fire a per-tournament state-changed broadcast.
    /// </summary>
    public event EventHandler<int>? DisplayChanged;

    /// <summary>
    /// Cycle to the next tournament. Returns false when no tournament is registered
    /// (nothing to switch to).
    /// </summary>
    public bool SwitchToNext()
    {
        // When the registry is empty, neither the context nor listeners are touched.
        if (!_multi.SwitchNext()) return false;
        // The context is updated before DisplayChanged so that any rebroadcast triggered by the
        // event already reads the new tournament.
        ApplyActiveContext();
        // CurrentTournamentId is non-null after a successful SwitchNext, so the 0 fallback is
        // never reached here.
        DisplayChanged?.Invoke(this, _multi.CurrentTournamentId ?? 0);
        return true;
    }

    /// <summary>
    /// Cycle directly to a specific tournament (used by the UI tournament selector). Returns
    /// false when the tournament is not currently registered.
    /// </summary>
    public bool SwitchTo(int tournamentId)
    {
        // Rejects ids not currently registered, before any context change or event.
        if (!_multi.Switch(tournamentId)) return false;
        ApplyActiveContext();
        DisplayChanged?.Invoke(this, tournamentId);
        return true;
    }

    /// <summary>
    /// Apply the newly displayed tournament into <see cref="ActiveTournamentContext"/> so
    /// every raw-state endpoint serves the switched tournament (the real fix: without this
    /// append-only feeds kept streaming the original tournament's rows).
    /// </summary>
    private void ApplyActiveContext()
    {
        var current = _multi.Current;
        // Current can be null if the tournament is unregistered between the switch and this read;
        // the context then keeps its previous tournament.
        if (current is not null)
        {
            _activeCtx.SetActive(current);
        }
    }
}
