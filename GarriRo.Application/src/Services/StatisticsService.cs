using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Services;

/// <summary>
/// Aggregates historical player and tournament statistics.
/// </summary>
public class StatisticsService : IStatisticsService
{
    /// <summary>
    /// Tournament outcomes that are definitively in the past and
    /// eligible for historical reporting.
    /// </summary>
    private static readonly TournamentStatus[] CompletedStatuses =
    {
        TournamentStatus.Finished,
        TournamentStatus.Autofilled,
        TournamentStatus.Cancelled,
    };

    private readonly IPlayerRepository _players;
    private readonly ITournamentRepository _tournaments;

    public StatisticsService(IPlayerRepository players, ITournamentRepository tournaments)
    {
        _players = players;
        _tournaments = tournaments;
    }

    public async Task<PlayerStats> GetPlayerStatsAsync(int playerId, CancellationToken ct = default)
    {
        var player = await _players.GetByIdAsync(playerId, ct);
        // An unknown id yields an all-zero summary rather than null, so callers never need a null
        // check.
        if (player is null)
            return new PlayerStats(playerId, 0, 0, 0, 0, 0);

        return ToStats(player, await PlayedEntriesAsync(ct));
    }

    public async Task<List<PlayerStats>> GetAllPlayerStatsAsync(CancellationToken ct = default)
    {
        var players = await _players.GetAllAsync(ct);
        var entries = await PlayedEntriesAsync(ct);
        return players.Select(p => ToStats(p, entries)).ToList();
    }

    /// <summary>
    /// Confirmed entries of the completed tournaments (multi-flight parents excluded) by player,
    /// the entries GetTournamentStatsAsync counts.
    /// </summary>
    private async Task<ILookup<int, TournamentPlayer>> PlayedEntriesAsync(CancellationToken ct)
        => (await _tournaments.GetAllAsync(ct))
            .Where(t => CompletedStatuses.Contains(t.Status) && !t.IsMultiFlightParent)
            .SelectMany(t => t.TournamentPlayers ?? new List<TournamentPlayer>())
            .Where(tp => tp.RegistrationStatus == RegistrationStatus.Confirmed)
            .ToLookup(tp => tp.PlayerId);

    public async Task<TournamentStats> GetTournamentStatsAsync(CancellationToken ct = default)
    {
        var all = await _tournaments.GetAllAsync(ct);

        // Only count tournaments that have definitively finished.
        // Tournaments still in progress will change over time, so
        // including them would skew totals.
        // Multi-flight parents are also excluded.
        var finished = all
            .Where(d => CompletedStatuses.Contains(d.Status))
            .Where(d => !d.IsMultiFlightParent)
            .ToList();

        // Groups by calendar year and month of the start time and orders them chronologically;
        // months with no finished tournament get no entry at all.
        var monthly = finished
            .GroupBy(d => new { d.StartDateTime.Year, d.StartDateTime.Month })
            .Select(d => new MonthlyStat(
                d.Key.Year,
                d.Key.Month,
                d.Count(),
                d.Sum(t => t.TournamentPlayers?.Count(p => p.RegistrationStatus == RegistrationStatus.Confirmed) ?? 0),
                d.Sum(PrizePoolOf)))
            .OrderBy(d => d.Year)
            .ThenBy(d => d.Month)
            .ToList();

        // Keyed by the enum name, so renaming a Format member changes the dictionary keys that
        // callers see.
        var formatMix = finished
            .GroupBy(d => d.Format.ToString())
            .ToDictionary(d => d.Key, d => d.Count());

        // Non-cash and day-2 tournaments add zero here, so they still count toward tournamentCount
        // but not the prize total.
        var totalPrizePool = finished.Sum(PrizePoolOf);
        var tournamentCount = finished.Count;

        // Distinct players that registered in any tournament.
        var uniquePlayers = finished
            .SelectMany(d => d.TournamentPlayers ?? new List<TournamentPlayer>())
            .Where(d => d.RegistrationStatus == RegistrationStatus.Confirmed)
            .Select(d => d.PlayerId)
            .Distinct()
            .Count();

        return new TournamentStats(
            monthly,
            formatMix,
            totalPrizePool,
            tournamentCount,
            uniquePlayers);
    }

    /// <summary>
    /// Prize pool of a cash-reward tournament; zero for other reward
    /// types and for day-2 events.
    /// </summary>
    private static decimal PrizePoolOf(Tournament tournament)
    {
        // Day-2 events are excluded, as the summary says, so the same prize money is not counted a
        // second time. A missing prize pool is counted as zero.
        if (tournament.RewardType == RewardType.Money && !MysteryBountyService.IsDay2(tournament))
            return TournamentHeadcount.Of(tournament.TournamentPlayers, 0).PrizePool(tournament).GetValueOrDefault();

        return 0m;
    }

    /// <summary>
    /// Projects a player row into the Application-layer summary shape.
    /// </summary>
    /// <param name="player">The player record being projected.</param>
    /// <param name="entries">The played entries by player id; a win is a first place and an ITM
    /// entry one credited with winnings.</param>
    /// <returns>The summary numbers for the player.</returns>
    internal static PlayerStats ToStats(Player player, ILookup<int, TournamentPlayer> entries)
    {
        var played = entries[player.Id].ToList();
        double itmPercent = played.Count == 0 ? 0 : played.Count(tp => tp.WinningsCredited > 0m) * 100.0 / played.Count;
        return new PlayerStats(player.Id, played.Count, played.Count(tp => tp.FinishPosition == 1), itmPercent,
            player.TotalBuyInsPaid, player.TotalWinnings);
    }
}
