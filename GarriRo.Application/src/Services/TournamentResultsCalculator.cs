namespace GarriRo.Application.Services;

using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

/// <summary>Computes <see cref="TournamentResults"/>.</summary>
public static class TournamentResultsCalculator
{
    /// <summary>Computes a tournament's results from its roster, eliminations and revealed envelopes.</summary>
    /// <param name="t">The tournament.</param>
    /// <param name="eliminations">Every elimination of the tournament; only the eliminated player, eliminator, cash awarded, and time of each are used.</param>
    /// <param name="envelopes">The mystery envelopes; only each one's amount, winner, and draw time are used.</param>
    /// <param name="nameOf">Resolves a permanent player id to the player's name.</param>
    public static TournamentResults Compute(
        Tournament t,
        IReadOnlyList<Elimination> eliminations,
        IReadOnlyList<MysteryBounty> envelopes,
        Func<int, string> nameOf)
    {
        var roster = t.TournamentPlayers ?? [];
        var registered = roster.Where(c => c.RegistrationStatus == RegistrationStatus.Confirmed).ToList();
        var headcount = TournamentHeadcount.Of(roster, eliminations.Count);
        var finances = headcount.Finances(t);

        // Finish order: eliminated players by their last elimination; the last alive is the winner.
        var finish = eliminations
            .GroupBy(c => c.EliminatedPlayerId)
            .ToDictionary(c => c.Key, c => c.Max(c => (c.Timestamp, c.Id)));
        // Only registered players who are eliminated and have an elimination record get a place;
        // someone marked eliminated without a record stays unplaced.
        var places = registered.Where(c => c.IsEliminated && finish.ContainsKey(c.PlayerId))
        .OrderBy(c => finish[c.PlayerId]) // earliest elimination first
        .ToList();
        var placeOf = new Dictionary<int, int>();
        for (var i = 0; i < places.Count; i++)
        {
            // The first out takes the lowest place: with 10 registered, the earliest elimination
            // is place 10 and the ninth is place 2.
            placeOf[places[i].PlayerId] = registered.Count - i;
        }

        var alive = registered.Where(c => !c.IsEliminated).ToList();
        // A lone registered player is never crowned, so a one-player roster never completes.
        var completed = alive.Count == 1 && registered.Count > 1;
        if (completed)
        {
            placeOf[alive[0].PlayerId] = 1;
        }

        var distribution = PrizeDistributionCalculator.ForTournament(t, headcount.Registered, headcount.PrizePool(t) ?? 0m);
        var knockout = t.Format.HasFlag(TournamentFormat.FixedKO) || t.Format.HasFlag(TournamentFormat.PKO);
        var hasBounties = t.Format.HasFlag(TournamentFormat.Mystery) || knockout;
        // The amounts each heir holds: an envelope's money for the mystery, the head money an eliminator kept for a knockout.
        var heirs = new Dictionary<int, decimal>();
        if (t.Format.HasFlag(TournamentFormat.Mystery))
        {
            foreach (var envelope in envelopes ?? [])
            {
                if (envelope.WonByPlayerId is { } heir)
                {
                    heirs[heir] = heirs.GetValueOrDefault(heir) + envelope.Amount;
                }
            }
        }
        else if (knockout)
        {
            foreach (var elimination in eliminations)
            {
                if (elimination.EliminatorPlayerId is { } heir)
                {
                    heirs[heir] = heirs.GetValueOrDefault(heir) + elimination.CashAwarded;
                }
            }
        }

        // The price of a single entry.
        var entryPrice = TournamentFinances.For(t, 1).Collected;

        var results = new List<PlayerResult>();
        foreach (var c in registered)
        {
            var place = placeOf.TryGetValue(c.PlayerId, out var p) ? (int?)p : null;
            // A negative rebuy count is treated as none, so entries is at least 1.
            var entries = 1 + Math.Max(0, c.RebuyCount);
            var cash = t.RewardType == RewardType.Money && place is { } paidPlace ? distribution.AmountFor(paidPlace) ?? 0m : 0m;
            // Once the tournament is completed, a finished player's stored points take precedence
            // over points derived from the prize sharing, which are truncated to whole points.
            var points = RewardType.Points == t.RewardType
                          ? t.Status == TournamentStatus.Finished && c.FinishPosition is not null
                            ? c.PointsEarned
                            : place is { } pointsPlace ? (int)(distribution.AmountFor(pointsPlace) ?? 0m) : 0
                          : 0;
            // Only the winner of a completed knockout keeps the bounty on their own head; everyone
            // else's own bounty is zero.
            var ownBounty = completed && knockout && place == 1 ? Math.Max(0m, c.CurrentBounty) : 0m;
            results.Add(new PlayerResult(
                c.PlayerId,
                nameOf(c.PlayerId),
                place,
                InPlay: !c.IsEliminated,
                entries,
                cash,
                heirs.GetValueOrDefault(c.PlayerId),
                ownBounty,
                c.IsEliminated ? 0m : Math.Max(0m, c.CurrentBounty),
                entryPrice * entries,
                points));
        }

        // The bounty money still in play.
        var bountiesInPlay = 0m;
        if (t.Format.HasFlag(TournamentFormat.Mystery))
        {
            var allEnvelopes = envelopes ?? [];
            // With no envelopes, the pool less the envelope money already won is taken as still in
            // play; for example, a pool of 500 with 200 won leaves 300.
            bountiesInPlay = allEnvelopes.Count > 0
                ? allEnvelopes.Where(c => !c.DrawnAt.HasValue).Sum(c => c.Amount)
                : Math.Max(0, finances.BountyPool - results.Sum(c => c.BountyCash));
        }
        else if (knockout && !completed)
        {
            bountiesInPlay = alive.Sum(c => Math.Max(0m, c.CurrentBounty));
        }

        // Players still in play are listed first, then the finishers by place; ties fall to head
        // bounty and then to name in the current culture.
        var ranked = results
            .OrderBy(c => c.InPlay ? 0 : 1)              // the living lead
            .ThenBy(c => c.Place ?? int.MaxValue)        // then by place, the winner best
            .ThenByDescending(c => c.HeadBounty)         // then by head bounty, highest first
            .ThenBy(c => c.Name, StringComparer.CurrentCulture);

        return new TournamentResults(
            t.Id,
            t.Name,
            t.RewardType,
            hasBounties,
            completed,
            finances,
            ranked.ToList()) { BountiesInPlay = bountiesInPlay };
    }
}
