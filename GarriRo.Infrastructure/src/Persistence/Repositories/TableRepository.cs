/*
 * Loads and stores tournament tables together with their seats through the EF Core context
 * injected at construction. Reads by tournament return tables sorted by name. One read variant
 * detaches tracked tables and seats first so it is not served from the context's cache. Every
 * write commits immediately.
 */
using Microsoft.EntityFrameworkCore;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Repositories;

public class TableRepository : ITableRepository
{
    private readonly GarriRoDbContext _ctx;
    public TableRepository(GarriRoDbContext ctx) { _ctx = ctx; }

    public Task<List<TournamentTable>> GetByTournamentAsync(int tournamentId, CancellationToken ct = default)
        => _ctx.TournamentTables
               .Include(t => t.Seats)
               .Where(t => t.TournamentId == tournamentId)
               .OrderBy(t => t.Name)
               .ToListAsync(ct);

    /// <summary>
    /// Detaches every tracked table and seat before re-reading without tracking,
    /// so the result reflects the current database rows instead of entities
    /// already cached by the context.
    /// </summary>
    public Task<List<TournamentTable>> GetByTournamentFreshAsync(int tournamentId, CancellationToken ct = default)
    {
        // The entries are copied with ToList first, so changing their state does not alter the
        // sequence while it is being enumerated.
        foreach (var entry in _ctx.ChangeTracker.Entries<TournamentTable>().ToList())
            entry.State = EntityState.Detached;
        foreach (var entry in _ctx.ChangeTracker.Entries<TableSeat>().ToList())
            entry.State = EntityState.Detached;
        return _ctx.TournamentTables
                   .AsNoTracking()
                   .Include(t => t.Seats)
                   .Where(t => t.TournamentId == tournamentId)
                   .OrderBy(t => t.Name)
                   .ToListAsync(ct);
    }

    public Task<TournamentTable?> GetByIdAsync(int id, CancellationToken ct = default)
        => _ctx.TournamentTables
               .Include(t => t.Seats)
               .FirstOrDefaultAsync(t => t.Id == id, ct);

    public async Task SaveAsync(TournamentTable table, CancellationToken ct = default)
    {
        // An Id of 0 means the table has no database key yet, so it is inserted; any other Id is
        // updated along with its reachable seats.
        if (table.Id == 0) _ctx.TournamentTables.Add(table);
        else               _ctx.TournamentTables.Update(table);
        await _ctx.SaveChangesAsync(ct);
    }

    public async Task DeleteAsync(int id, CancellationToken ct = default)
    {
        // FindAsync returns an already tracked entity when one exists and queries the database
        // otherwise.
        var entity = await _ctx.TournamentTables.FindAsync(new object[] { id }, ct);
        // An unknown id returns without error, so deleting the same table twice does nothing the
        // second time.
        if (entity == null) return;
        _ctx.TournamentTables.Remove(entity);
        await _ctx.SaveChangesAsync(ct);
    }
}
