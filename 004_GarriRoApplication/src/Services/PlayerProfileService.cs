using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;

namespace GarriRo.Application.Services;

public record PlayerProfile(
    Player Player,
    PlayerStats Stats,
    IReadOnlyList<SatelliteTicket> Tickets,
    IReadOnlyList<TournamentPlayer> History);

/// <summary>
/// Combines a player with their stats and satellite tickets into one profile.
/// </summary>
public class PlayerProfileService
{
    private readonly IPlayerRepository _players;
    private readonly IStatisticsService _stats;
    private readonly ISatelliteService _satellites;

    public PlayerProfileService(
        IPlayerRepository players,
        IStatisticsService stats,
        ISatelliteService satellites)
    {
        _players = players;
        _stats = stats;
        _satellites = satellites;
    }

    public async Task<PlayerProfile?> GetProfileAsync(int playerId, 
        CancellationToken ct = default)
    {
        var player = await _players.GetByIdAsync(playerId, ct);
        // An unknown player yields null, and no stats or tickets are fetched.
        if (player is null) return null;

        var stats = await _stats.GetPlayerStatsAsync(playerId, ct);
        var tickets = await _satellites.GetTicketsByPlayerAsync(playerId, ct);
        
        // History is always returned empty here and is not filled from the tickets.
        var allTicketHistory = new List<TournamentPlayer>();
        
        return new PlayerProfile(player, stats, tickets, allTicketHistory);
    }
}
