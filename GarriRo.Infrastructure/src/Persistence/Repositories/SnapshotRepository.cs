/*
 * Persists tournament snapshots through the shared EF Core context. It lists a tournament's
 * snapshots newest first by Timestamp, and loads, saves or deletes single snapshots by Id. Each
 * write commits right away with SaveChangesAsync.
 */
using Microsoft.EntityFrameworkCore;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Repositories;

public class SnapshotRepository : ISnapshotRepository
{
    private readonly GarriRoDbContext _ctx;
    public SnapshotRepository(GarriRoDbContext ctx) => _ctx = ctx;

    public Task<List<Snapshot>> GetByTournamentAsync(int tournamentId, CancellationToken ct = default)
        => _ctx.Snapshots
            .Where(s => s.TournamentId == tournamentId)
            .OrderByDescending(s => s.Timestamp)
            .ToListAsync(ct);

    /// <summary>
    /// FindAsync returns an instance the context already tracks without querying the database.
    /// </summary>
    public Task<Snapshot?> GetByIdAsync(int id, CancellationToken ct = default)
        => _ctx.Snapshots.FindAsync([id], ct).AsTask();

    public async Task SaveAsync(Snapshot snapshot, CancellationToken ct = default)
    {
        // An Id of 0 marks an unsaved snapshot, so it is inserted, and any other Id is sent as an
        // update to an existing row.
        if (snapshot.Id == 0)
            _ctx.Snapshots.Add(snapshot);
        else
            _ctx.Snapshots.Update(snapshot);
        await _ctx.SaveChangesAsync(ct);
    }

    public async Task DeleteAsync(int id, CancellationToken ct = default)
    {
        var snapshot = await _ctx.Snapshots.FindAsync([id], ct);
        if (snapshot is not null)
        {
            _ctx.Snapshots.Remove(snapshot);
            await _ctx.SaveChangesAsync(ct);
        }
    }
}
