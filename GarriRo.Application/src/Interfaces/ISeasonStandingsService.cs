using GarriRo.Application.Contracts.GarriRoApi;
using GarriRo.Application.Services;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Ranking de temporada para la clasificación de escritorio.
/// </summary>
public interface ISeasonStandingsService
{
    /// <summary>
    /// Season names, used as keys for the other two methods.
    /// </summary>
    Task<List<string>> GetSeasonsAsync(CancellationToken ct = default);
    /// <summary>
    /// Standings rows of one season.
    /// </summary>
    Task<List<SeasonStandingsService.Standing>> GetStandingsAsync(string season, CancellationToken ct = default);
    /// <summary>
    /// Ranking of one season as served by the club.
    /// </summary>
    Task<SeasonRanking> GetRankingAsync(string season, CancellationToken ct = default);
}
