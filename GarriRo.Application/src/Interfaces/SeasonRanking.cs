using GarriRo.Application.Services;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// The seasons on record, the one shown and its standings.
/// </summary>
public sealed record SeasonRanking(
    IReadOnlyList<string> Seasons,
    string? Season,
    IReadOnlyList<SeasonStandingsService.Standing> Standings);
