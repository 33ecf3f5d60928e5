using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Domain.ValueObjects;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Orquestación del flujo de tickets de satélite.
/// </summary>
public interface ISatelliteService
{
    /// <summary>
    /// Stores a new satellite and returns it.
    /// </summary>
    Task<SatelliteSettings> CreateSatelliteAsync(SatelliteSettings settings, CancellationToken ct = default);
    /// <summary>
    /// All satellites, in stored order.
    /// </summary>
    Task<List<SatelliteSettings>> GetAllAsync(CancellationToken ct = default);

    /// <summary>Emite tickets para los ganadores indicados.</summary>
    Task<List<SatelliteTicket>> AssignTicketsAsync(int satelliteId, IEnumerable<int> winnerPlayerIds, CancellationToken ct = default);

    /// <summary>
    /// Tickets held by one player.
    /// </summary>
    Task<List<SatelliteTicket>> GetTicketsByPlayerAsync(int playerId, CancellationToken ct = default);
    /// <summary>
    /// Tickets issued by one satellite.
    /// </summary>
    Task<List<SatelliteTicket>> GetTicketsBySatelliteAsync(int satelliteId, CancellationToken ct = default);

    /// <summary>Canjea el ticket en el torneo destino.</summary>
    Task UseTicketAsync(int ticketId, int targetTournamentId, CancellationToken ct = default);

    /// <summary>
    /// Moves the satellite qualifiers on to their target tournament.
    /// </summary>
    Task TransferQualifiersAsync(int satelliteId, CancellationToken ct = default);
}
