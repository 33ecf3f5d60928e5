using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Services;

public class MysteryBountyService : IMysteryBountyService
{
    private readonly IMysteryBountyRepository _envelopes;
    private readonly ITournamentRepository _tournaments;
    private readonly Random _rng;

    public MysteryBountyService(
        IMysteryBountyRepository envelopes,
        ITournamentRepository tournaments,
        Random? rng = null)
    {
        _envelopes = envelopes;
        _tournaments = tournaments;
        // Random.Shared is used unless a generator is passed in. Passing a seeded instance makes
        // draws repeatable.
        _rng = rng ?? Random.Shared;
    }

    // Day 2: linked to a parent stage and carrying the Day-2 flight label.
    public static bool IsDay2(Tournament t) =>
        t.ParentTournamentId.HasValue
        && string.Equals(t.FlightLabel?.Trim(), Labels.DayTwo, StringComparison.OrdinalIgnoreCase);

    public static bool IsDay1Flight(Tournament t) =>
        t.ParentTournamentId.HasValue && !t.IsMultiFlightParent && !IsDay2(t);

    // Actual paid-place count taken from the prize distribution.
    public static int PaidPlaces(Tournament t)
    {
        var headcount = TournamentHeadcount.Of(t.TournamentPlayers);
        return PrizeDistributionCalculator
            .ForTournament(t, headcount.Registered, headcount.PrizePool(t) ?? 0m)
            .Places.Count;
    }

    /// <summary>
    /// A Day 2 is always in the mystery phase, whatever the place. A Day-1 flight never is.
    /// </summary>
    public static bool IsMysteryPhase(Tournament t, int finishingPlace) =>
        t.Format.HasFlag(TournamentFormat.Mystery)
        && (IsDay2(t) || (!IsDay1Flight(t) && finishingPlace <= PaidPlaces(t)));

    // One envelope per paid place; Day 2 gets one per registered player.
    public static int EnvelopeCount(Tournament t)
    {
        // On Day 2, the count follows the registered players instead of the paid places. It never
        // drops below 1, so Propose always has at least the jackpot.
        if (IsDay2(t))
            return Math.Max(1, TournamentHeadcount.Of(t.TournamentPlayers).Registered);
        return Math.Max(1, PaidPlaces(t));
    }

    // Proposal: the jackpot plus count-1 ordinary envelopes weighted 4 (about
    // 10%, at least one), 2 (about 20%) and 1 (the rest). The jackpot keeps at
    // least this share of the pool and takes the rounding remainder; it is
    // always the first element, the ordinaries follow largest first.
    public static readonly decimal JackpotShare = 0.20m;

    public static IReadOnlyList<MysteryEnvelope> Propose(decimal pool, int count)
    {
        // Rounding first keeps the stored total equal to the value DrawForEliminationAsync
        // compares against when it checks whether the list still matches the pool.
        pool = decimal.Round(pool, 2, MidpointRounding.AwayFromZero);
        if (pool <= 0 || count <= 0)
            return Array.Empty<MysteryEnvelope>();
        if (count == 1)
            return new[] { new MysteryEnvelope(1, pool, IsJackpot: true) };

        var nonJackpot = count - 1;
        // The 4-weight group always gets at least one envelope. The 2-weight group is capped so
        // the two groups never exceed nonJackpot, which keeps weight1Count from going negative.
        var weight4Count = Math.Max(1, (int)Math.Round(nonJackpot * 0.10, MidpointRounding.AwayFromZero));
        var weight2Count = Math.Min(nonJackpot - weight4Count,
            Math.Max(nonJackpot > weight4Count ? 1 : 0,
                (int)Math.Round(nonJackpot * 0.20, MidpointRounding.AwayFromZero)));
        var weight1Count = nonJackpot - weight4Count - weight2Count;
        var bases = Enumerable.Repeat(4m, weight4Count)
            .Concat(Enumerable.Repeat(2m, weight2Count))
            .Concat(Enumerable.Repeat(1m, weight1Count)).ToList();

        var weightSum = bases.Sum();
        // The jackpot gets at least 20% of the pool and more when there are few envelopes. For
        // example, pool 1000 and count 11 gives weights 4, 2, 2 and seven 1s, a weight sum of 15,
        // and a share of 6/21. Each ordinary is floored, so here 190, 95 twice and 47 seven times
        // make 709. The jackpot takes the rest, which is 291.
        var jackpotShare = Math.Max(JackpotShare, 6m / (weightSum + 6m));
        var ordinaryBudget = pool * (1m - jackpotShare);
        // Whole units from 5 per envelope upward, cents below.
        var step = pool / count >= 5m ? 1m : 0.01m;
        var ordinaryAmounts = bases.Select(b =>
                Math.Floor(ordinaryBudget * b / weightSum / step) * step)
            .ToList();

        var ordinaries = ordinaryAmounts
            .OrderByDescending(a => a)
            .Select((a, i) => new MysteryEnvelope(i + 2, a, IsJackpot: false));
        // Flooring only ever rounds the ordinaries down, so the jackpot absorbs the remainder and
        // the list always sums to the rounded pool.
        var jackpot = pool - ordinaryAmounts.Sum();
        return new List<MysteryEnvelope>
            {
                new(1, jackpot, IsJackpot: true),
            }
            .Concat(ordinaries)
            .ToList();
    }

    public async Task<MysteryBountyList> GetListAsync(int tournamentId, CancellationToken ct = default)
    {
        var tournament = await RequireMysteryTournamentAsync(tournamentId, ct);
        var pool = await BountyPoolAsync(tournament, ct);
        var envelopes = await _envelopes.GetByTournamentAsync(tournamentId, ct);
        return new MysteryBountyList(pool, EnvelopeCount(tournament), envelopes);
    }

    public async Task<MysteryBountyList> GenerateAsync(int tournamentId, CancellationToken ct = default)
    {
        var tournament = await RequireMysteryTournamentAsync(tournamentId, ct);
        // This check runs before the pool is read, so a drawn list is rejected even when the pool
        // is zero.
        await ThrowIfAlreadyDrawnAsync(tournamentId, ct);
        var pool = await BountyPoolAsync(tournament, ct);
        // A pool of zero or less would make Propose return an empty list. Throwing here prevents
        // that empty list from replacing the stored one.
        if (pool <= 0)
            throw new InvalidOperationException(Strings.BountyGenerateNoPayers);

        await _envelopes.ReplaceAsync(tournamentId, Map(Propose(pool, EnvelopeCount(tournament))), ct);
        return await GetListAsync(tournamentId, ct);
    }

    public async Task<MysteryBountyList> SaveListAsync(
        int tournamentId, IReadOnlyList<decimal> amounts, CancellationToken ct = default)
    {
        var tournament = await RequireMysteryTournamentAsync(tournamentId, ct);
        await ThrowIfAlreadyDrawnAsync(tournamentId, ct);
        if (amounts.Count == 0)
            throw new InvalidOperationException(Strings.BountyErrListRequired);
        if (amounts.Any(a => a < 0))
            throw new InvalidOperationException(Strings.BountyErrNegative);

        var pool = await BountyPoolAsync(tournament, ct);
        // The amounts must sum exactly to the pool, compared to the cent, before any rounding. The
        // per-entry rounding below does not relax this check.
        if (amounts.Sum() != pool)
            throw new InvalidOperationException(Strings.Format(
                Strings.BountyErrSumMismatch, MoneyFormat.Euros(amounts.Sum()), MoneyFormat.Euros(pool)));

        // The largest amount is the jackpot; ties go to the earlier entry.
        var jackpotIndex = amounts
            .Select((value, index) => (value, index))
            .OrderByDescending(x => x.value)
            .ThenBy(x => x.index)
            .First().index;
        var envelopes = amounts
            .Select((amount, index) => new MysteryEnvelope(index + 1, decimal.Round(amount, 2), index == jackpotIndex))
            .ToList();
        await _envelopes.ReplaceAsync(tournamentId, Map(envelopes), ct);
        return await GetListAsync(tournamentId, ct);
    }

    // Once any envelope has been drawn, the list can no longer be
    // regenerated or replaced.
    private async Task ThrowIfAlreadyDrawnAsync(int tournamentId, CancellationToken ct)
    {
        var existing = await _envelopes.GetByTournamentAsync(tournamentId, ct);
        // A single drawn envelope is enough to lock the whole list.
        if (existing.Any(b => b.DrawnAt.HasValue))
            throw new InvalidOperationException(Strings.MbErrAlreadyDrawn);
    }

    public async Task<decimal> BountyPoolAsync(Tournament t, CancellationToken ct = default)
    {
        // Day 2 sums the bounty pools of its Day-1 sibling flights (same
        // parent, excluding itself, other Day 2s and the multi-flight parent);
        // every other tournament uses its own bounty pool.
        if (IsDay2(t))
        {
            var siblings = await _tournaments.GetAllAsync(ct);
            // A Day 2 with no qualifying sibling flights gets a pool of 0.
            return siblings
                .Where(x => x.ParentTournamentId == t.ParentTournamentId
                    && x.Id != t.Id
                    && !IsDay2(x)
                    && !x.IsMultiFlightParent)
                .Sum(x => TournamentHeadcount.Of(x.TournamentPlayers).Finances(x).BountyPool);
        }
        return TournamentHeadcount.Of(t.TournamentPlayers).Finances(t).BountyPool;
    }

    public async Task<MysteryBountyDraw> DrawForEliminationAsync(Tournament t, int eliminatedPlayerId, int? eliminatorPlayerId,
        CancellationToken ct = default)
    {
        // Only registered players who are still in count as live. With 3 of them left, the player
        // going out finishes 4th.
        var live = t.TournamentPlayers.Where(p =>
            p.RegistrationStatus == RegistrationStatus.Confirmed && !p.IsEliminated).ToList();
        var finishingPlace = live.Count + 1;
        var mysteryPhase = IsMysteryPhase(t, finishingPlace);
        // Down to the last player outside a Day-1 flight: that player takes
        // every remaining envelope.
        var isDealFlight = live.Count == 1
            && t.Format.HasFlag(TournamentFormat.Mystery)
            && !IsDay1Flight(t);
        if (!mysteryPhase && !isDealFlight) return MysteryBountyDraw.IntroductionPhase;

        var all = await _envelopes.GetByTournamentAsync(t.Id, ct);
        var pool = await BountyPoolAsync(t, ct);
        var count = EnvelopeCount(t);
        // Regenerate when nothing exists yet, or when nothing is drawn and the
        // stored envelopes no longer match the pool, or a generated list no longer matches the count.
        if (all.Count == 0
            || (all.All(b => !b.DrawnAt.HasValue) && (all.Sum(b => b.Amount) != Math.Round(pool, 2, MidpointRounding.AwayFromZero)
                                                      || (all.Count != count
                                                          && all.OrderBy(b => b.Position).Select(b => b.Amount)
                                                              .SequenceEqual(Propose(pool, all.Count).Select(e => e.Amount))))))
        {
            await _envelopes.ReplaceAsync(t.Id, Map(Propose(pool, count)), ct);
            all = await _envelopes.GetByTournamentAsync(t.Id, ct);
        }

        var now = DateTime.UtcNow;
        var undrawn = all.Where(b => !b.DrawnAt.HasValue).ToList();
        MysteryEnvelope? prize = null;
        // An elimination without a known eliminator draws nothing, and the envelopes stay for
        // later draws.
        if (mysteryPhase && eliminatorPlayerId.HasValue && undrawn.Count > 0)
        {
            var draw = undrawn[_rng.Next(undrawn.Count)];
            draw.DrawnAt = now;
            draw.WonByPlayerId = eliminatorPlayerId;
            draw.EliminatedPlayerId = eliminatedPlayerId;
            // Removing the drawn envelope keeps it out of the sweep below when the same
            // elimination also ends the flight.
            undrawn.Remove(draw);
            prize = Map(draw);
        }

        var leftToWinner = new List<MysteryEnvelope>();
        int? winnerPlayerId = null;
        if (isDealFlight)
        {
            winnerPlayerId = live[0].PlayerId;
            foreach (var b in undrawn)
            {
                b.DrawnAt = now;
                b.WonByPlayerId = winnerPlayerId;
                leftToWinner.Add(Map(b));
            }
        }

        // The draw and the sweep are both saved in this single call at the end, after all changes
        // are made.
        await _envelopes.SaveChangesAsync(ct);

        return new MysteryBountyDraw(mysteryPhase, prize, leftToWinner, winnerPlayerId);
    }

    private async Task<Tournament> RequireMysteryTournamentAsync(int tournamentId, CancellationToken ct)
    {
        var tournament = await _tournaments.GetByIdAsync(tournamentId, ct)
            ?? throw new InvalidOperationException(Strings.BountyErrNotFound);
        if (!tournament.Format.HasFlag(TournamentFormat.Mystery))
            throw new InvalidOperationException(Strings.BountyErrNotMystery);
        return tournament;
    }

    private static List<MysteryBounty> Map(IEnumerable<MysteryEnvelope> values) =>
        values.Select(v => new MysteryBounty { Position = v.Position, Amount = v.Amount, IsJackpot = v.IsJackpot }).ToList();

    private static MysteryEnvelope Map(MysteryBounty b) => new(b.Position, b.Amount, b.IsJackpot);
}
