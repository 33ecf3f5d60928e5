using GarriRo.Domain.Entities;

namespace GarriRo.Application.Services;

/// <summary>
/// Elimination persistence scoped by tournament: list a tournament's eliminations, save one, or
/// delete all of a tournament's eliminations in one call.
/// </summary>
public interface IEliminationRepository
{
    Task<List<Elimination>> GetByTournamentAsync(int tournamentId, CancellationToken ct = default);
    Task SaveAsync(Elimination elimination, CancellationToken ct = default);
    Task DeleteByTournamentAsync(int tournamentId, CancellationToken ct = default);
}
