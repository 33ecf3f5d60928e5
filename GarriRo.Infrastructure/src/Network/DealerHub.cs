using Microsoft.AspNetCore.SignalR;
using GarriRo.Infrastructure.Network.Companion;
using GarriRo.Infrastructure.Network.Contracts;

namespace GarriRo.Infrastructure.Network;

public class DealerHub : Hub
{
    private readonly CompanionActionRouter _actions;

    public DealerHub(CompanionActionRouter actions) => _actions = actions;

    // Prefijo del grupo SignalR por mesa (p.ej. "DealerTable:37").
    public static readonly string GroupPrefix = "DealerTable:";

    /// <summary>
    /// A connection may join several tables; a dropped connection leaves its groups and must join
    /// again.
    /// </summary>
    public Task JoinTable(int tableId)
        => Groups.AddToGroupAsync(Context.ConnectionId, $"{GroupPrefix}{tableId}");

    public Task LeaveTable(int tableId)
        => Groups.RemoveFromGroupAsync(Context.ConnectionId, $"{GroupPrefix}{tableId}");

    /// <summary>
    /// The announcement goes to all clients only on Success; any other outcome is returned to the
    /// caller without broadcast.
    /// </summary>
    public async Task<EliminateOutcome> SubmitElimination(int tableId, int eliminatedPlayerId, int? eliminatorPlayerId)
    {
        var request = new EliminateRequest
        {
            EliminatedPlayerId = eliminatedPlayerId,
            EliminatorPlayerId = eliminatorPlayerId,
        };
        var outcome = await _actions.ExecuteEliminateAsync(request);
        if (outcome.Code == CroupierActionCode.Success)
        {
            // tableId is passed through as the caller gave it.
            await Clients.All.SendAsync("eliminationAnnounced", tableId, eliminatedPlayerId, eliminatorPlayerId, outcome.Result);
        }
        return outcome;
    }

    /// <summary>
    /// Confirmación de que la mano actual de la mesa quedó resuelta. Lo difunde como broadcast
    /// a todos los clientes, con el tableId desde el que se invocó.
    /// </summary>
    public Task ConfirmHandComplete(int tableId)
        => Clients.All.SendAsync("HandCompleteConfirmed", tableId);
}
