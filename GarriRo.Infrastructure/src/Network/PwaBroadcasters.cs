/*
 * Gives callers one object that pushes live tournament and dealer updates to connected phones.
 * Each public method hands its arguments to the server's tournament or dealer broadcaster. When
 * the server exposes no such broadcaster, the method returns a completed task, so callers can
 * await it either way. The constructor can also subscribe to player-change events. Each change
 * then triggers a dealer "players changed" push and, given a scope factory, a fresh prize-pool
 * push to the tournament group.
 */
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using Microsoft.Extensions.DependencyInjection;

namespace GarriRo.Infrastructure.Network;

/// <summary>
/// Forwards broadcast calls to the EmbeddedWebServer's broadcasters
/// (which hold the SignalR hubs).
/// </summary>
public class PwaBroadcasters
{
    private readonly EmbeddedWebServer _server;

    /// <summary>
    /// Every change of a tournament's players is pushed to the dealer phones, and its prize pool,
    /// read afresh in a scope of its own, to the tournament's phones.
    /// </summary>
    public PwaBroadcasters(EmbeddedWebServer server, IPlayerStateNotifier? players = null, IServiceScopeFactory? scopes = null)
    {
        _server = server;
        if (players is not null)
            players.PlayersChanged += (_, e) =>
            {
                // Neither push is awaited, so the event handler returns at once and the code that
                // changed the players is not held up by network sends; the kind goes out as the
                // enum name.
                _ = BroadcastPlayersChangedAsync(e.TournamentId, e.Kind.ToString());
                if (scopes is not null) _ = BroadcastPrizePoolAsync(scopes, e.TournamentId);
            };
    }

    /// <summary>
    /// Loads the tournament through a repository resolved from a new scope, which is disposed once
    /// both awaits finish. Nothing is sent if the tournament is not found.
    /// </summary>
    private async Task BroadcastPrizePoolAsync(IServiceScopeFactory scopes, int tournamentId)
    {
        try
        {
            using var scope = scopes.CreateScope();
            var t = await scope.ServiceProvider.GetRequiredService<ITournamentRepository>().GetByIdAsync(tournamentId);
            if (t is not null)
                await BroadcastPrizePoolAsync(tournamentId, TournamentHeadcount.Of(t.TournamentPlayers).PrizePool(t).GetValueOrDefault());
        }
        catch { /* a failed push must not reach the caller that changed the players */ }
    }

    public Task BroadcastTimerAsync(int tournamentId, string timeText, int progress)
        => _server.Tournament?.BroadcastTimer(tournamentId, timeText, progress) ?? Task.CompletedTask;
    public Task BroadcastBlindsAsync(int tournamentId, string blindsText, string nextBlindsText, int level)
        => _server.Tournament?.BroadcastBlinds(tournamentId, blindsText, nextBlindsText, level) ?? Task.CompletedTask;
    public Task BroadcastPlayersLeftAsync(int tournamentId, int playersLeft, int totalPlayers)
        => _server.Tournament?.BroadcastPlayersLeft(tournamentId, playersLeft, totalPlayers) ?? Task.CompletedTask;
    public Task BroadcastEliminationAsync(int tournamentId, int playerId, int finalRank)
        => _server.Tournament?.BroadcastElimination(tournamentId, playerId, finalRank) ?? Task.CompletedTask;
    public Task BroadcastPrizePoolAsync(int tournamentId, decimal prizePool)
        => _server.Tournament?.BroadcastPrizePool(tournamentId, prizePool) ?? Task.CompletedTask;
    public Task BroadcastNotificationAsync(int tournamentId, string title, string body, string category)
        => _server.Tournament?.BroadcastNotification(tournamentId, title, body, category) ?? Task.CompletedTask;

    /// <summary>
    /// Shot clock, hand-for-hand and next-hand pushes are keyed by table or global, and go through
    /// the dealer broadcaster.
    /// </summary>
    public Task BroadcastShotClockAsync(int tableId, int playerId, int actionSeconds, int bankSeconds, bool usingBank)
        => _server.Dealer?.BroadcastShotClock(tableId, playerId, actionSeconds, bankSeconds, usingBank) ?? Task.CompletedTask;
    public Task BroadcastHandForHandStartAsync(int tableId)
        => _server.Dealer?.BroadcastHandForHandStart(tableId) ?? Task.CompletedTask;
    public Task BroadcastNextHandAsync()
        => _server.Dealer?.BroadcastNextHand() ?? Task.CompletedTask;
    public Task BroadcastPlayersChangedAsync(int tournamentId, string kind)
        => _server.Dealer?.BroadcastPlayersChanged(tournamentId, kind) ?? Task.CompletedTask;
}
