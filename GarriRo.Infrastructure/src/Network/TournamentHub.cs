/*
 * Lets SignalR clients join or leave a group per tournament, and sends tournament-wide events to
 * that group. The hub only manages membership. TournamentBroadcaster sends from outside any hub
 * call, through the hub context. Both sides build the group name as "t-" plus the tournament id,
 * so the two must stay in step or messages reach nobody.
 */
using Microsoft.AspNetCore.SignalR;

namespace GarriRo.Infrastructure.Network;

/// <summary>
/// SignalR hub —clients can subscribe to a tournament group.
/// </summary>
public class TournamentHub : Hub
{
    /// <summary>
    /// Adds the calling connection to the tournament's group, for example "t-7" for tournament 7.
    /// </summary>
    public Task JoinTournament(int tournamentId) =>
        Groups.AddToGroupAsync(Context.ConnectionId, $"t-{tournamentId}");

    public Task LeaveTournament(int tournamentId) =>
        Groups.RemoveFromGroupAsync(Context.ConnectionId, $"t-{tournamentId}");
}

/// <summary>
/// Sends each event under a fixed method name ("Timer", "Blinds", "PlayersLeft", "Elimination",
/// "PrizePool", "Notification"). The PWA handlers must listen for those exact names, with the
/// arguments in the same order.
/// </summary>
public class TournamentBroadcaster
{
    private readonly IHubContext<TournamentHub> _hub;
    public TournamentBroadcaster(IHubContext<TournamentHub> hub) { _hub = hub; }

    public Task BroadcastTimer(int tournamentId, string timeText, int progress) =>
        _hub.Clients.Group($"t-{tournamentId}").SendAsync("Timer", timeText, progress);

    public Task BroadcastBlinds(int tournamentId, string blindsText, string nextBlindsText, int level) =>
        _hub.Clients.Group($"t-{tournamentId}").SendAsync("Blinds", blindsText, nextBlindsText, level);

    public Task BroadcastPlayersLeft(int tournamentId, int playersLeft, int totalPlayers) =>
        _hub.Clients.Group($"t-{tournamentId}").SendAsync("PlayersLeft", playersLeft, totalPlayers);

    public Task BroadcastElimination(int tournamentId, int playerId, int finalRank) =>
        _hub.Clients.Group($"t-{tournamentId}").SendAsync("Elimination", playerId, finalRank);

    /// <summary>
    /// The pool goes out as a bare decimal, with no formatting or currency.
    /// </summary>
    public Task BroadcastPrizePool(int tournamentId, decimal prizePool) =>
        _hub.Clients.Group($"t-{tournamentId}").SendAsync("PrizePool", prizePool);

    public Task BroadcastNotification(int tournamentId, string title, string body, string category) =>
        _hub.Clients.Group($"t-{tournamentId}").SendAsync("Notification", title, body, category);
}
