using GarriRo.Domain.Entities;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Persistence contract for tournaments; DiscardChanges and SetClockLayoutAsync have default
/// bodies, so implementers may skip them.
/// </summary>
public interface ITournamentRepository
{
    /// <summary>
    /// Returns null when no tournament has the given id.
    /// </summary>
    Task<Tournament?> GetByIdAsync(int id, CancellationToken cancellationToken = default);
    Task<List<Tournament>> GetAllAsync(CancellationToken cancellationToken = default);
    Task<List<Tournament>> GetActiveAsync(CancellationToken cancellationToken = default);
    Task AddAsync(Tournament tournament, CancellationToken cancellationToken = default);
    Task UpdateAsync(Tournament tournament, CancellationToken cancellationToken = default);
    /// <summary>
    /// Deletes by id, so callers need not hold a loaded entity.
    /// </summary>
    Task DeleteAsync(int id, CancellationToken cancellationToken = default);

    // Annulla le modifiche non salvate di un torneo sessione-esistente, riallineando il
    // tracker all'istante di lettura dal DB. Usato dall'editor persistito per scartare le modifiche
    // non salvate quando si torna indietro. È safe usarlo di proposito solo su istanze già tracciate
    // dalla sessione corrente (post-Get/Add/Update): altrimenti rischia di dereferenziare un proxy
    // Castle detached. Default no-op per i mock di test e per i repository non-EF.
    void DiscardChanges(Tournament tournament) { }

    // Aggiorna SOLO la colonna ClockLayoutId in un'istruzione UPDATE mirata, SENZA toccare la
    // RowVersion/concorrenza ottimistica. Serve al Wizard "S4 Layout orologio", che legge il torneo
    // ma NON lo ha salvato: un save completo (UpdateAsync) innescherebbe DbUpdateConcurrencyException
    // per conflitto artificiale. Default no-op.
    Task SetClockLayoutAsync(int tournamentId, int? layoutId, CancellationToken cancellationToken = default)
        => Task.CompletedTask;
}
