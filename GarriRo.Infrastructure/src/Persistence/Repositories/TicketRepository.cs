using Microsoft.EntityFrameworkCore;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Repositories
{
    /// <summary>
    /// Repository for satellite tickets.
    /// Provides lookup and insert/update operations.
    /// </summary>
    public class TicketRepository : ITicketRepository
    {
        private readonly GarriRoDbContext _db;

        public TicketRepository(GarriRoDbContext ctx)
        {
            _db = ctx;
        }

        /// <summary>
        /// Retrieves a ticket by its primary key.
        /// </summary>
        public Task<SatelliteTicket?> GetByIdAsync(int id, CancellationToken ct = default) =>
            _db.SatelliteTickets.FirstOrDefaultAsync(t => t.Id == id, ct);

        /// <summary>
        /// Retrieves all tickets for a specific player, ordered by issuance date (newest first).
        /// </summary>
        public Task<List<SatelliteTicket>> GetByPlayerAsync(int playerId, CancellationToken ct = default) =>
            _db.SatelliteTickets
               .Where(t => t.PlayerId == playerId)
               .OrderByDescending(t => t.IssuedAt)
               .ToListAsync(ct);

        /// <summary>
        /// Retrieves all tickets for a specific satellite, ordered by issuance date (oldest first).
        /// </summary>
        public Task<List<SatelliteTicket>> GetBySatelliteAsync(int satelliteId, CancellationToken ct = default) =>
            _db.SatelliteTickets
               .Where(t => t.SatelliteId == satelliteId)
               .OrderBy(t => t.IssuedAt)
               .ToListAsync(ct);

        /// <summary>
        /// Saves a single ticket (insert or update based on <see cref="SatelliteTicket.Id"/>).
        /// </summary>
        public async Task SaveAsync(SatelliteTicket ticket, CancellationToken ct = default)
        {
            if (ticket.Id == 0)
                _db.SatelliteTickets.Add(ticket);
            else
                _db.SatelliteTickets.Update(ticket);

            // The added or updated ticket is written to the database only when this call
            // completes.
            await _db.SaveChangesAsync(ct);
        }

        /// <summary>
        /// Saves multiple tickets with a single save call.
        /// </summary>
        /// <param name="tickets">Collection of tickets to save.</param>
        public async Task SaveRangeAsync(IEnumerable<SatelliteTicket> tickets, CancellationToken ct = default)
        {
            // Every ticket is only queued here, and one SaveChangesAsync then sends them together.
            // EF Core runs that save in a single transaction, so either all the tickets are stored
            // or none are. An empty sequence makes no changes.
            foreach (var t in tickets)
            {
                // The rule matches SaveAsync: an Id of 0 means insert, and any other value means
                // update.
                if (t.Id == 0)
                    _db.SatelliteTickets.Add(t);
                else
                    _db.SatelliteTickets.Update(t);
            }
            await _db.SaveChangesAsync(ct);
        }
    }
}
