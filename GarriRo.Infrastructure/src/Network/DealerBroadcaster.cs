using Microsoft.AspNetCore.SignalR;

namespace GarriRo.Infrastructure.Network;

/// <summary>
/// Server-side sender for DealerHub events; group names must match DealerHub.GroupPrefix.
/// </summary>
public class DealerBroadcaster
{
    private readonly IHubContext<DealerHub> _hub;
    public DealerBroadcaster(IHubContext<DealerHub> hub) => _hub = hub;

    /// <summary>
    /// Goes only to clients that joined this table's group through DealerHub.JoinTable.
    /// </summary>
    public Task BroadcastShotClock(int tableId, int playerId, int actionSeconds, int bankSeconds, bool usingBank)
        => _hub.Clients.Group($"{DealerHub.GroupPrefix}{tableId}")
            .SendAsync("shotClockStarted", playerId, actionSeconds, bankSeconds, usingBank);

    public Task BroadcastHandForHandStart(int tableId)
        => _hub.Clients.Group($"{DealerHub.GroupPrefix}{tableId}")
            .SendAsync("handForHandClockStarted");

    /// <summary>
    /// Sent to every connected client and carries no table id.
    /// </summary>
    public Task BroadcastNextHand()
        => _hub.Clients.All.SendAsync("dealerNextHandRequested");

    // Notifica a todos los clientes que la lista de jugadores de un torneo cambió, con el
    // tournamentId y el tipo de cambio (a diferencia de las mesas, no hay grupo).
    public Task BroadcastPlayersChanged(int tournamentId, string kind)
        => _hub.Clients.All.SendAsync("playersChanged", tournamentId, kind);
}
