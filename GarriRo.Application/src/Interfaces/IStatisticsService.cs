/*
 * Async queries for one player's statistics, every player's statistics, and a single
 * TournamentStats value that takes no tournament id.
 */
namespace GarriRo.Application.Interfaces;

public interface IStatisticsService
{
    Task<PlayerStats> GetPlayerStatsAsync(int playerId, CancellationToken ct = default);
    Task<List<PlayerStats>> GetAllPlayerStatsAsync(CancellationToken ct = default);
    Task<TournamentStats> GetTournamentStatsAsync(CancellationToken ct = default);
}
