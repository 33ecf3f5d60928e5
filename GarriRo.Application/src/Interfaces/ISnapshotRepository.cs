/*
 * Persistence contract for snapshots: list them by tournament id, fetch one by id as a nullable
 * Snapshot, save, or delete by id.
 */
using GarriRo.Domain.Entities;

namespace GarriRo.Application.Interfaces;

public interface ISnapshotRepository
{
    Task<List<Snapshot>> GetByTournamentAsync(int tournamentId, CancellationToken ct = default);
    Task<Snapshot?> GetByIdAsync(int id, CancellationToken ct = default);
    Task SaveAsync(Snapshot snapshot, CancellationToken ct = default);
    Task DeleteAsync(int id, CancellationToken ct = default);
}
