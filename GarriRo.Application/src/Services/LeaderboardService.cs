using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Services;

public class LeaderboardService : ILeaderboardService
{
    private readonly ILeaderboardRepository _repo;
    private readonly ITournamentRepository _tournaments;
    private readonly IEliminationRepository _eliminations;
    private readonly LeaderboardCalculator _calculator;

    public LeaderboardService(
        ILeaderboardRepository repo,
        ITournamentRepository tournaments,
        IEliminationRepository eliminations,
        LeaderboardCalculator calculator)
    {
        _repo = repo;
        _tournaments = tournaments;
        _eliminations = eliminations;
        _calculator = calculator;
    }

    public Task<List<LeaderboardEntry>> GetByPeriodAsync(LeaderboardPeriod period, CancellationToken ct = default)
        => _repo.GetByPeriodAsync(period, ct);

    /// <summary>
    /// Scores every placed player of the finished tournaments of the period with the active
    /// formula, sums the scores per player and stores the ranking, which replaces the period's
    /// entries. Ties keep the order of the player ids.
    /// </summary>
    public async Task RecomputeAsync(LeaderboardPeriod period, CancellationToken ct = default)
    {
        // With no stored formula a blank one is used, which the calculator scores with its default.
        var formula = await _repo.GetActiveFormulaAsync(ct) ?? new LeaderboardFormula();
        var tournaments = InPeriod(await _tournaments.GetAllAsync(ct), period, DateTime.UtcNow);

        var totals = new Dictionary<int, LeaderboardEntry>();
        foreach (var t in tournaments)
        {
            var eliminations = await _eliminations.GetByTournamentAsync(t.Id, ct);
            var results = TournamentResultsCalculator.Compute(t, eliminations, [], _ => string.Empty);
            var placed = results.Players.Where(r => r.Place is not null).ToList();
            int entrants = placed.Count;
            int paid = PrizeDistributionCalculator.PaidPlaces(t.PaidPlacesType, t.PaidPlacesValue, entrants);
            // The bubble killer knocked out the last player who finished outside the money.
            int? bubbleKiller = eliminations.FirstOrDefault(e => e.FinalRank == paid + 1)?.EliminatorPlayerId;
            foreach (var r in placed)
            {
                int place = r.Place!.Value;
                var input = new LeaderboardCalcInput(r.PlayerId, place, entrants, t.BuyInAmount, r.Won,
                    IsWinner: place == 1, IsFinalTable: place <= t.PlayersPerTable, IsBubbleKiller: bubbleKiller == r.PlayerId);
                if (!totals.TryGetValue(r.PlayerId, out var entry))
                    totals[r.PlayerId] = entry = new LeaderboardEntry { Period = period, PlayerId = r.PlayerId };
                entry.Points += _calculator.Calculate(formula, input);
                if (input.IsWinner) entry.Wins++;
                if (input.IsFinalTable) entry.FinalTables++;
            }
        }

        var ranked = totals.Values.OrderByDescending(e => e.Points).ThenBy(e => e.PlayerId).ToList();
        for (int i = 0; i < ranked.Count; i++)
            ranked[i].Rank = i + 1;
        await _repo.ReplacePeriodAsync(period, ranked, ct);
    }

    /// <summary>
    /// The finished tournaments a period counts; a multi-flight parent is left out, its flights
    /// count. The season is the year, as the multi-flight window writes it.
    /// </summary>
    public static IEnumerable<Tournament> InPeriod(IEnumerable<Tournament> tournaments, LeaderboardPeriod period, DateTime now)
        => tournaments
            .Where(t => t.Status == TournamentStatus.Finished && !t.IsMultiFlightParent)
            .Where(t => period switch
            {
                LeaderboardPeriod.CurrentSeason => string.Equals(t.Season, now.Year.ToString(), StringComparison.OrdinalIgnoreCase),
                LeaderboardPeriod.Rolling12Months => t.StartDateTime >= now.AddMonths(-12),
                _ => true,
            });

    public Task<LeaderboardFormula> GetActiveFormulaAsync(CancellationToken ct = default)
        => _repo.GetActiveFormulaAsync(ct);

    /// <summary>
    /// Saving through the repository is all it does; which formula counts as active is decided
    /// there.
    /// </summary>
    public Task SetActiveFormulaAsync(LeaderboardFormula formula, CancellationToken ct = default)
        => _repo.SaveFormulaAsync(formula, ct);
}
