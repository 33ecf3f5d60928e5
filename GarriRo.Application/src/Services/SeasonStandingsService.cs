/*
 * Builds season standings from finished points-based tournaments: it lists the distinct seasons
 * those tournaments carry and ranks players within one season. GetRankingAsync picks a season (the
 * requested one, or the top of the list) before calling Compute, while GetStandingsAsync passes
 * its season straight through. Compute filters the rounds, adds up each player's results, resolves
 * display names from the player list, then sorts and numbers the rows.
 */
using GarriRo.Application.Interfaces;

namespace GarriRo.Application.Services;

public class SeasonStandingsService : ISeasonStandingsService
{
    private readonly ITournamentRepository _tournaments;
    private readonly IPlayerRepository _players;

    public SeasonStandingsService(ITournamentRepository tournaments, IPlayerRepository players)
    {
        _tournaments = tournaments;
        _players = players;
    }

    /// <summary>
    /// Seasons are matched and de-duplicated case-insensitively and sorted descending as strings,
    /// so "2024" comes before "2023".
    /// </summary>
    public async Task<List<string>> GetSeasonsAsync(CancellationToken ct = default)
    {
        var tournaments = await _tournaments.GetAllAsync(ct);

        return tournaments
            .Where(t => t.RewardType == Domain.Enums.RewardType.Points
                        && t.Status == Domain.Enums.TournamentStatus.Finished)
            .Select(t => t.Season)
            .Where(s => !string.IsNullOrWhiteSpace(s))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .OrderByDescending(s => s, StringComparer.OrdinalIgnoreCase)
            .ToList()!;
    }

    public async Task<SeasonRanking> GetRankingAsync(string? season, CancellationToken ct = default)
    {
        var tournaments = await _tournaments.GetAllAsync(ct);

        // Seasoner fra ferdige liga-runder, nyeste først
        var seasons = tournaments
            .Where(t => t.RewardType == Domain.Enums.RewardType.Points
                        && t.Status == Domain.Enums.TournamentStatus.Finished)
            .Select(t => t.Season)
            .Where(s => !string.IsNullOrWhiteSpace(s))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .OrderByDescending(s => s, StringComparer.OrdinalIgnoreCase)
            .ToList();

        // With no seasons the player repository is never queried, and the result carries a null
        // selection and no rows.
        if (seasons.Count == 0)
            return new SeasonRanking(seasons, null, new List<SeasonStandingsService.Standing>());

        // An unknown or null season falls back to seasons[0]; asking for "2023" when the list
        // holds "2024" and "2023" returns the stored spelling "2023".
        var selected = seasons.FirstOrDefault(s => string.Equals(s, season, StringComparison.OrdinalIgnoreCase))
                       ?? seasons[0];

        var players = await _players.GetAllAsync(ct);
        var standings = Compute(tournaments, players, selected);
        return new SeasonRanking(seasons, selected, standings);
    }

    /// <summary>
    /// The season is not checked here, so a season with no matching rounds gives an empty list.
    /// </summary>
    public async Task<List<Standing>> GetStandingsAsync(string season, CancellationToken ct = default)
    {
        var tournaments = await _tournaments.GetAllAsync(ct);
        var players = await _players.GetAllAsync(ct);
        return Compute(tournaments, players, season);
    }

    private static List<Standing> Compute(
        IEnumerable<Domain.Entities.Tournament> allTournaments,
        IEnumerable<Domain.Entities.Player> allPlayers,
        string season)
    {
        // 1) Kun LIGA-runder i valgt sesong
        var roundsInSeason = allTournaments
            .Where(t => t.RewardType == Domain.Enums.RewardType.Points
                        && t.Status == Domain.Enums.TournamentStatus.Finished
                        && string.Equals(t.Season, season, StringComparison.OrdinalIgnoreCase))
            .ToList();

        // 2) Aggregerer forbi TournamentPlayer
        var perPlayer = new Dictionary<int, (int Points, int Games, int Wins, int BestFinish)>();

        foreach (var round in roundsInSeason)
        {
            foreach (var tp in round.TournamentPlayers.Where(tp => tp.FinishPosition.HasValue))
            {
                // A player's first entry gets a zeroed tuple, so a BestFinish of 0 means no finish
                // has been recorded yet.
                var agg = perPlayer.GetValueOrDefault(tp.PlayerId);
                agg.Points += tp.PointsEarned;
                agg.Games++;
                if (tp.FinishPosition == 1) agg.Wins++;
                // Finishes of 3 and then 1 give 3 on the first pass and Math.Min(3, 1) = 1 on the
                // second.
                agg.BestFinish = agg.BestFinish == 0 ? tp.FinishPosition!.Value : Math.Min(agg.BestFinish, tp.FinishPosition.Value);
                // The tuple is a value copy, so it must be stored back or the update is lost.
                perPlayer[tp.PlayerId] = agg;
            }
        }

        // 3) Spillernavn
        var names = allPlayers
            .ToDictionary(p => p.Id,
                          p => string.IsNullOrWhiteSpace(p.Nickname)
                             ? (p.FirstName + ' ' + p.LastName).Trim()
                             : p.Nickname);

        // 4) Sortér: poeng desc, beste plassering asc, navn asc
        var sorted = perPlayer
            .OrderByDescending(kv => kv.Value.Points)
            .ThenBy(kv => kv.Value.BestFinish)
            .ThenBy(kv => names.GetValueOrDefault(kv.Key, $"#{kv.Key}"), StringComparer.OrdinalIgnoreCase)
            .ToList();

        // 5) Regn Rank
        var result = new List<Standing>(sorted.Count);
        // Ranks follow list order, so tied players still get distinct ranks. Two players on 10
        // points with best finishes 1 and 2 become rank 1 and rank 2.
        for (int i = 0; i < sorted.Count; i++)
        {
            var kv = sorted[i];
            result.Add(new Standing(
                Rank: i + 1,
                PlayerId: kv.Key,
                PlayerName: names.GetValueOrDefault(kv.Key, $"#{kv.Key}"),
                TotalPoints: kv.Value.Points,
                TournamentsPlayed: kv.Value.Games,
                Wins: kv.Value.Wins,
                BestFinish: kv.Value.BestFinish));
        }

        return result;
    }

    /// <summary>
    /// BestFinish is the lowest recorded finish position; rows are only created for players with at
    /// least one finish.
    /// </summary>
    public sealed record Standing(
        int Rank,
        int PlayerId,
        string PlayerName,
        int TotalPoints,
        int TournamentsPlayed,
        int Wins,
        int BestFinish);
}
