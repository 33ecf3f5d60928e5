/*
 * Assembles a read-only profile for one player from four injected sources. GetProfileAsync looks
 * the player up first and returns null if none is found, skipping every other query. Otherwise it
 * awaits stats, satellite tickets and the full tournament list one after another. It then reduces
 * each tournament to that player's entries.
 */
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;

namespace GarriRo.Application.Services;

/// <summary>
/// History holds TournamentPlayer entries, not tournaments, so a player appears once per tournament
/// entry.
/// </summary>
public record PlayerProfile(
    Player Player,
    PlayerStats Stats,
    IReadOnlyList<SatelliteTicket> Tickets,
    IReadOnlyList<TournamentPlayer> History);

/// <summary>
/// Combines a player with their stats, satellite tickets and tournament entries into one profile.
/// </summary>
public class PlayerProfileService
{
    private readonly IPlayerRepository _players;
    private readonly IStatisticsService _stats;
    private readonly ISatelliteService _satellites;
    private readonly ITournamentRepository _tournaments;

    public PlayerProfileService(
        IPlayerRepository players,
        IStatisticsService stats,
        ISatelliteService satellites,
        ITournamentRepository tournaments)
    {
        _players = players;
        _stats = stats;
        _satellites = satellites;
        _tournaments = tournaments;
    }

    public async Task<PlayerProfile?> GetProfileAsync(int playerId, 
        CancellationToken ct = default)
    {
        var player = await _players.GetByIdAsync(playerId, ct);
        if (player is null) return null;

        var stats = await _stats.GetPlayerStatsAsync(playerId, ct);
        var tickets = await _satellites.GetTicketsByPlayerAsync(playerId, ct);
        
        // The player's entries in every tournament, latest tournament first.
        var history = (await _tournaments.GetAllAsync(ct))
            .OrderByDescending(t => t.StartDateTime)
            .SelectMany(t => t.TournamentPlayers.Where(tp => tp.PlayerId == playerId))
            .ToList();

        // Tickets and history come back as lists, and they may be empty when the player has no
        // activity.
        return new PlayerProfile(player, stats, tickets, history);
    }
}
