/*
 * Persistence contract for tournament tables, keyed by tournament id or table id.
 * GetByTournamentAsync and GetByTournamentFreshAsync have identical signatures. Tables are also
 * saved and deleted here.
 */
using GarriRo.Domain.Entities;

namespace GarriRo.Application.Interfaces;

public interface ITableRepository
{
    Task<List<TournamentTable>> GetByTournamentAsync(int tournamentId, CancellationToken ct = default);
    Task<List<TournamentTable>> GetByTournamentFreshAsync(int tournamentId, CancellationToken ct = default);
    Task<TournamentTable?> GetByIdAsync(int id, CancellationToken ct = default);
    Task SaveAsync(TournamentTable table, CancellationToken ct = default);
    Task DeleteAsync(int id, CancellationToken ct = default);
}
