using GarriRo.Domain.Entities;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Lifecycle transitions each take an id and return the updated tournament.
/// </summary>
public interface ITournamentService
{
    Task<List<Tournament>> GetAllAsync(CancellationToken cancellationToken = default);
    Task<Tournament?> GetByIdAsync(int id, CancellationToken cancellationToken = default);
    Task<Tournament> CreateAsync(Tournament tournament, CancellationToken cancellationToken = default);
    /// <summary>Announces a created tournament; called once its webhook settings are stored.</summary>
    Task NotifyPreviewAsync(Tournament tournament, CancellationToken cancellationToken = default);
    /// <summary>
    /// Start, pause, resume, finish and cancel are separate calls, so the service can decide which
    /// transitions are allowed from each state.
    /// </summary>
    Task<Tournament> StartAsync(int id, CancellationToken cancellationToken = default);
    Task<Tournament> PauseAsync(int id, CancellationToken cancellationToken = default);
    Task<Tournament> ResumeAsync(int id, CancellationToken cancellationToken = default);
    Task<Tournament> FinishAsync(int id, CancellationToken cancellationToken = default);
    /// <summary>
    /// Cancel is distinct from ResetGameStateAsync, which keeps registrations and buy-ins.
    /// </summary>
    Task<Tournament> CancelAsync(int id, CancellationToken cancellationToken = default);
    Task<Tournament> UpdateAsync(Tournament tournament, CancellationToken cancellationToken = default);
    Task DeleteAsync(int id, CancellationToken cancellationToken = default);

    // Riporta un torneo allo stato di pre-start senza perdere iscrizioni/buy-in: cancella tavoli e
    // istanze giocatore (FK ordinata), azzera i contatori e la stima premi. Distinto da CancelAsync.
    Task ResetGameStateAsync(int id, CancellationToken cancellationToken = default);

    // Iscrizioni al torneo (lifecycle v15): il roster canonico, la pre-iscrizione (Registered, senza
    // sedile né TournamentPlayer) e il check-in idempotente che dà il sedile e crea TournamentPlayer:
    //   Registered --[seat]--> SeatedPlayer+TournamentPlayer --[toggle baia]--> BankedIn<->ReBankedIn
    //                         --[Eliminate/ReBuy]--> Out --[UndoElimination]--> SeatedPlayer
    // active=false -> No-Show reversibile (senza sedile, no elimina-tavolo); active=true -> per-giocatore
    // (toggle baia, vetro rosso). Il check-in e l'annullo-eliminazione accettano i blacklisted solo se
    // acceptBlacklisted (decisione esplicita del direttore/ADMIN; bypass dell'avviso pre-seat). Iscrizione
    // batch atomica (append) per @-mention/auto-fill. Unregister solo se non seduto/non buy-in (409).
    Task<List<TournamentPlayer>> GetRegisteredAsync(int tournamentId, CancellationToken ct = default);
    /// <summary>
    /// Blacklisted players are accepted only when acceptBlacklisted is true; it defaults to false.
    /// </summary>
    Task<TournamentPlayer> RegisterPlayerAsync(int tournamentId, int playerId, bool acceptBlacklisted = false, CancellationToken ct = default);
    /// <summary>
    /// Returns an int count and appends the whole batch atomically; the same blacklist flag applies
    /// to every id.
    /// </summary>
    Task<int> RegisterManyAsync(int tournamentId, IEnumerable<int> playerIds, bool acceptBlacklisted = false, CancellationToken ct = default);
    /// <summary>
    /// Only players not yet seated and without a paid buy-in can be unregistered.
    /// </summary>
    Task UnregisterPlayerAsync(int tournamentId, int playerId, CancellationToken ct = default);
    /// <summary>
    /// Buy-in payment is recorded per player, separately from registration.
    /// </summary>
    Task MarkBuyInPaidAsync(int tournamentId, int playerId, CancellationToken ct = default);

    // Annulla le modifiche non salvate del torneo (riallinea il tracker al DB). Delega a
    // ITournamentRepository.DiscardChanges: usato dall'editor persistito per scartare le modifiche
    // alla conferma di uscita. Default no-op per i mock di test.
    void DiscardChanges(Tournament tournament) { }
}
