using GarriRo.Application.Interfaces;
using GarriRo.Domain.ValueObjects;

namespace GarriRo.Application.Services;

/// <summary>
/// ICM-based chop. Variant A: recursive stack conditioning.
///
/// For each player i we compute the probability p[i][r] that he finishes in place r
/// (place 0 = 1st). At the end the chop is computed as sum(p[i][r] * remainingPayouts[r]).
///
/// Algorithm (stack conditioning):
///   P(player i is 1st) = stack[i] / totalStack
///   P(i is 2nd)        = sum over j != i of P(j 1st) * (stack[i] / (totalStack - stack[j]))
///   ... recursively for r ≥ 2.
///
/// Complexity grows factorially with the number of players.
/// </summary>
public class ICMChopCalculator : IChopService
{
    /// <summary>
    /// <paramref name="remainingPayouts"/> — the still-to-be-distributed portion of the prize pool.
    /// If reservedForWinnerPercent &gt; 0, it is carved off the top first and the rest is distributed with ICM.
    /// </summary>
    public ChopResult CalculateIcmDeal(
        IReadOnlyList<ChopPlayerInput> players,
        IReadOnlyList<decimal> remainingPayouts,
        decimal reservedForWinnerPercent = 0)
    {
        if (players is null || players.Count == 0) return ChopResult.Empty;
        if (remainingPayouts is null || remainingPayouts.Count == 0) return ChopResult.Empty;

        decimal reserved = 0;
        var payouts = remainingPayouts.ToList();
        if (reservedForWinnerPercent > 0 && payouts.Count > 0)
        {
            // Example: a first payout of 1000 with 10 percent reserved carves off 100.00, and ICM
            // then splits 900 for first place.
            reserved = Math.Round(payouts[0] * reservedForWinnerPercent / 100, 2, MidpointRounding.AwayFromZero);
            payouts[0] -= reserved;
        }

        int n = players.Count;
        // Payouts beyond the player count are never distributed, and with fewer payouts than
        // players the lower places get nothing. Example: 3 players and 5 payouts use only the
        // first 3.
        int numPlaces = Math.Min(n, payouts.Count);
        double[] stack = players.Select(p => (double)p.Stack).ToArray();
        double total = stack.Sum();

        // An all-zero stack total would divide by zero in the place probabilities.
        if (total <= 0) return ChopResult.Empty;

        // placeProb[i][r] = probability of player i ending in place r
        var placeProb = new double[n, numPlaces];
        var computed = CalculatePlaceProbabilities(stack, places: numPlaces);

        // Copy into placeProb
        for (int i = 0; i < n; i++)
            for (int r = 0; r < numPlaces; r++)
                placeProb[i, r] = computed[i, r];

        // Compute each player's ICM value from the probabilities
        var playerValues = new decimal[n];
        for (int i = 0; i < n; i++)
        {
            double v = 0;
            for (int r = 0; r < numPlaces; r++)
                v += placeProb[i, r] * (double)payouts[r];
            playerValues[i] = Math.Round((decimal)v, 2, MidpointRounding.AwayFromZero);
        }

        // Balance out rounding error: add the remainder to the player with the most chips
        // to keep the sum of values equal to the distributed payouts.
        var totalDistributed = playerValues.Sum();
        var expectedRemaining = payouts.Take(numPlaces).Sum();
        var roundingDrift = expectedRemaining - totalDistributed;
        if (roundingDrift != 0)
        {
            // Ties on the largest stack go to the lowest index. The drift is usually a cent or two
            // and can be negative.
            var biggestStackIdx = Array.IndexOf(stack, stack.Max());
            playerValues[biggestStackIdx] += roundingDrift;
        }

        var shares = new List<ChopShare>();
        for (int i = 0; i < n; i++)
        {
            // Recomputes the same unrounded sum as playerValues, so each share carries both its
            // exact and its rounded, drift-adjusted value.
            double equity = 0;
            for (int r = 0; r < numPlaces; r++)
                equity += placeProb[i, r] * (double)payouts[r];
            shares.Add(new ChopShare(players[i].PlayerId, (decimal)equity, playerValues[i]));
        }

        // The total excludes the reserved amount, which is reported separately.
        return new ChopResult(shares, playerValues.Sum(), reserved);
    }

    /// <summary>
    /// Variant A: conditional stack.
    /// Result[i, r] = P(player i finishes in place r), place 0 = 1st.
    ///
    /// Recursion: P(r-th | the rest) = stack[i] / (sum of chips of players not yet placed)
    /// </summary>
    private static double[,] CalculatePlaceProbabilities(double[] stack, int places)
    {
        int n = stack.Length;
        var prob = new double[n, places];

        // Total count of possible orders for r-th place among pending players: n * (n-1) * ... * (n-r+1)
        CalculateProbabilitiesRecursive(stack, place: 0, currentPlayers: Enumerable.Range(0, n).ToList(),
            probabilityAccumulated: 1.0, prob, places);

        return prob;
    }

    /// <summary>
    /// Recursion for a single place r:
    /// for each candidate i in 'currentPlayers', P = probabilityAccumulated * stack[i] / (chips of those not yet placed).
    /// </summary>
    private static void CalculateProbabilitiesRecursive(
        double[] stack,
        int place, List<int> currentPlayers,
        double probabilityAccumulated,
        double[,] outProb, int places)
    {
        // Recursion depth is capped by places, so with few paid places the cost stays far below
        // n!.
        if (place >= places || currentPlayers.Count == 0) return;

        // Total chips of the players who could still sit in this place
        double currentTotal = currentPlayers.Sum(i => stack[i]);
        // Zero-chip players left in the pool stop this branch, so they receive no probability for
        // the remaining places.
        if (currentTotal <= 0) return;

        // Iterates over a copy, although the list itself is not changed inside the loop.
        foreach (var i in currentPlayers.ToList())
        {
            // P(i in this place | he is among the pending players)
            double pInPlace = stack[i] / currentTotal;
            // Example: stacks 60/40 give P(first)=0.6 and P(second)=0.6*1.0=0.6 for the 40 stack.
            double cumulative = probabilityAccumulated * pInPlace;
            outProb[i, place] += cumulative;

            // Recurse for the remaining places, but WITHOUT i
            if (place + 1 < places && currentPlayers.Count > 1)
            {
                // A new list per branch; each branch holds its own set of still-unplaced players.
                var nextPlayers = currentPlayers.Where(p => p != i).ToList();
                CalculateProbabilitiesRecursive(stack, place + 1, nextPlayers,
                    cumulative, outProb, places);
            }
        }
    }
}
