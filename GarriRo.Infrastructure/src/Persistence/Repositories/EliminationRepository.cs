/*
 * Reads, writes and deletes a tournament's elimination records through one injected
 * GarriRoDbContext, and each write method commits with SaveChangesAsync before it returns.
 */
using Microsoft.EntityFrameworkCore;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Repositories;

public class EliminationRepository : IEliminationRepository
{
    private readonly GarriRoDbContext _ctx;
    public EliminationRepository(GarriRoDbContext ctx) => _ctx = ctx;

    /// <summary>
    /// Rows come back oldest Timestamp first.
    /// </summary>
    public Task<List<Elimination>> GetByTournamentAsync(int tournamentId, CancellationToken ct = default) =>
        _ctx.Eliminations
            .Where(e => e.TournamentId == tournamentId)
            .OrderBy(e => e.Timestamp)
            .ToListAsync(ct);

    public async Task SaveAsync(Elimination elimination, CancellationToken ct = default)
    {
        // An Id of 0 marks an unsaved record, which is inserted; any other Id is sent as an update
        // of the existing row.
        if (elimination.Id == 0) _ctx.Eliminations.Add(elimination);
        else _ctx.Eliminations.Update(elimination);
        await _ctx.SaveChangesAsync(ct);
    }

    public async Task DeleteByTournamentAsync(int tournamentId, CancellationToken ct = default)
    {
        var items = await _ctx.Eliminations
            .Where(e => e.TournamentId == tournamentId)
            .ToListAsync(ct);
        // With nothing to remove, the method returns without calling SaveChangesAsync.
        if (items.Count == 0) return;
        _ctx.Eliminations.RemoveRange(items);
        await _ctx.SaveChangesAsync(ct);
    }
}
