using Microsoft.EntityFrameworkCore;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Infrastructure.Persistence.Repositories
{
    public class TournamentRepository : ITournamentRepository
    {
        private readonly GarriRoDbContext _context;

        public TournamentRepository(GarriRoDbContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Newest first by start time, players included.
        /// </summary>
        public async Task<List<Tournament>> GetAllAsync(CancellationToken cancellationToken = default)
        {
            return await _context.Tournaments
                .Include(t => t.TournamentPlayers)
                .OrderByDescending(t => t.StartDateTime)
                .ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Created, Paused and Running count as active here; results are ordered oldest start first.
        /// </summary>
        public async Task<List<Tournament>> GetActiveAsync(CancellationToken cancellationToken = default)
        {
            return await _context.Tournaments
                .Include(t => t.TournamentPlayers)
                .Where(t => t.Status == TournamentStatus.Paused || t.Status == TournamentStatus.Created || t.Status == TournamentStatus.Running)
                .OrderBy(t => t.StartDateTime)
                .ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Returns null for an unknown id; otherwise the players are refreshed from the database
        /// before returning.
        /// </summary>
        public async Task<Tournament?> GetByIdAsync(int id, CancellationToken cancellationToken = default)
        {
            var tournament = await _context.Tournaments
                .Include(t => t.TournamentPlayers)
                .FirstOrDefaultAsync(t => t.Id == id, cancellationToken);

            // Bring already tracked players in line with what is stored in the database.
            if (tournament != null)
            {
                await SyncPlayersAsync(tournament, cancellationToken);
            }

            return tournament;
        }

        private async Task SyncPlayersAsync(Tournament tournament, CancellationToken cancellationToken)
        {
            // AsNoTracking is required: a tracked query would return the already tracked instances
            // with their in-memory values instead of the stored ones.
            var storedPlayers = await _context.TournamentPlayers
                .AsNoTracking()
                .Where(tp => tp.TournamentId == tournament.Id)
                .ToDictionaryAsync(tp => tp.Id, cancellationToken);

            // Iterates over a copy because players whose rows are gone are removed from the
            // collection inside the loop.
            foreach (var player in tournament.TournamentPlayers.ToList())
            {
                var playerEntry = _context.Entry(player);
                // Entries the caller has changed, added or deleted are left alone so that pending
                // edits survive the refresh; only clean entries are overwritten from the database.
                if (playerEntry.State != EntityState.Unchanged)
                    continue;

                if (!storedPlayers.TryGetValue(player.Id, out var storedPlayer))
                {
                    // The row no longer exists in the database: stop tracking it.
                    playerEntry.State = EntityState.Detached;
                    tournament.TournamentPlayers.Remove(player);
                }
                else
                {
                    // Setting both original and current values makes the refreshed row look
                    // unchanged, so SaveChanges writes nothing for it.
                    playerEntry.OriginalValues.SetValues(storedPlayer);
                    playerEntry.CurrentValues.SetValues(storedPlayer);

                    // SetValues can still flag properties as modified when values differ; clearing
                    // the flags keeps the entry clean.
                    foreach (var property in playerEntry.Properties.Where(p => p.IsModified))
                    {
                        property.IsModified = false;
                    }
                }
            }
        }

        public async Task AddAsync(Tournament tournament, CancellationToken cancellationToken = default)
        {
            await _context.Tournaments.AddAsync(tournament, cancellationToken);
            await _context.SaveChangesAsync(cancellationToken);
        }

        public async Task UpdateAsync(Tournament tournament, CancellationToken cancellationToken = default)
        {
            var entry = _context.Entry(tournament);
            // A detached tournament has no tracked players to refresh, so syncing is skipped and
            // Update attaches the whole graph.
            if (entry.State != EntityState.Detached)
            {
                await SyncPlayersAsync(tournament, cancellationToken);
            }

            // Update marks every reachable entity in the graph, including layouts and blind
            // structures, which the following loop undoes.
            _context.Tournaments.Update(tournament);

            // Shared layout and blind structure entities are never written through a tournament update.
            var childEntries = _context.ChangeTracker.Entries()
                .Where(e => e.Entity is ClockLayout || e.Entity is ClockLayoutCell || e.Entity is BlindTemplate || e.Entity is BlindLevel)
                .ToList();

            foreach (var childEntry in childEntries)
            {
                // Added shared entities are detached rather than set to Unchanged, since an
                // Unchanged entity without a stored row would make later saves fail.
                if (childEntry.State == EntityState.Added)
                {
                    childEntry.State = EntityState.Detached;
                    continue;
                }

                if (childEntry.State == EntityState.Modified || childEntry.State == EntityState.Deleted)
                {
                    childEntry.State = EntityState.Unchanged;
                }
            }
            await _context.SaveChangesAsync(cancellationToken);
        } // End UpdateAsync

        // ✅ CLOCK LAYOUT: dedicated bulk update — only touches ClockLayoutId, never the whole entity.
        public async Task SetClockLayoutAsync(int tournamentId, int? layoutId, CancellationToken cancellationToken = default)
        {
            // ExecuteUpdateAsync writes straight to the database and bypasses the change tracker,
            // so the tracked entity must be adjusted by hand below.
            await _context.Tournaments
                .Where(t => t.Id == tournamentId)
                .ExecuteUpdateAsync(s => s.SetProperty(t => t.ClockLayoutId, layoutId), cancellationToken);

            // Mark the local change-tracker entry as Unchanged so that a subsequent
            // UpdateAsync call doesn't re-write the FK from stale in-memory state.
            var entry = _context.ChangeTracker.Entries<Tournament>().FirstOrDefault(e => e.Entity.Id == tournamentId);
            // No tracked entry means nothing in memory can go stale, so the database write alone
            // is enough.
            if (entry != null)
            {
                // Keep the in-memory entity in sync with what we just wrote to the DB
                // so that any subsequent UpdateAsync won't re-write stale FK state.
                // Also clear the property modification flag to prevent double-save.
                entry.Property(t => t.ClockLayoutId).CurrentValue = layoutId;
                entry.Property(t => t.ClockLayoutId).OriginalValue = layoutId;
                entry.Property(t => t.ClockLayoutId).IsModified = false;
            }
        }

        public void DiscardChanges(Tournament tournament)
        {
            var entry = _context.Entry(tournament);

            // Do not discard if it's detached or newly added (though we usually edit existing)
            if (entry.State == EntityState.Detached || entry.State == EntityState.Added)
                return;

            // Revert the main entity
            entry.CurrentValues.SetValues(entry.OriginalValues);
            // Setting Unchanged also drops any Deleted state on the tournament itself.
            entry.State = EntityState.Unchanged;

            // Revert modified players as well
             foreach (var player in tournament.TournamentPlayers)
            {
                var playerEntry = _context.Entry(player);
                // Only Modified players are reverted; players added or deleted in the collection
                // keep their pending state.
                if (playerEntry.State == EntityState.Modified)
                {
                    playerEntry.CurrentValues.SetValues(playerEntry.OriginalValues);
                    playerEntry.State = EntityState.Unchanged;
                }
            }
        }

        public async Task DeleteAsync(int id, CancellationToken cancellationToken = default)
        {
            // FindAsync returns a tracked instance first if one exists, so an unknown id simply
            // does nothing.
            var tournament = await _context.Tournaments.FindAsync(new object[] { id }, cancellationToken);
            if (tournament != null)
            {
                // Any tournament whose ParentTournamentId points at this one blocks deletion; the
                // check runs before Remove so nothing is staged when the exception is thrown.
                var isUsed = await _context.Tournaments
                    .AnyAsync(t => t.ParentTournamentId == id, cancellationToken);

                if (isUsed)
                {
                    throw new InvalidOperationException($"Nie można usunąć turnieju, ponieważ ma on aktywne rejestracje.");
                }

                _context.Tournaments.Remove(tournament);
                await _context.SaveChangesAsync(cancellationToken);
            }
        }
    }
}
