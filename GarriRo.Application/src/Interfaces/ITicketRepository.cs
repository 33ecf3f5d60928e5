/*
 * Persistence contract for satellite tickets: fetch one by id, list them by player or by
 * satellite, and save a single ticket or a batch through SaveRangeAsync.
 */
using GarriRo.Domain.Entities;

namespace GarriRo.Application.Interfaces;

public interface ITicketRepository
{
    Task<SatelliteTicket?> GetByIdAsync(int id, CancellationToken ct = default);
    Task<List<SatelliteTicket>> GetByPlayerAsync(int playerId, CancellationToken ct = default);
    Task<List<SatelliteTicket>> GetBySatelliteAsync(int satelliteId, CancellationToken ct = default);
    Task SaveAsync(SatelliteTicket ticket, CancellationToken ct = default);
    Task SaveRangeAsync(IEnumerable<SatelliteTicket> tickets, CancellationToken ct = default);
}
