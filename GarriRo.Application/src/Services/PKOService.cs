/*
 * Splits a knocked-out player's bounty between immediate cash and the eliminator's growing bounty.
 * SplitElimination divides one bounty into equal shares and sends each share through
 * CalculateElimination, so every eliminator gets half of their share in cash.
 */
using GarriRo.Application.Interfaces;
using GarriRo.Domain.ValueObjects;

namespace GarriRo.Application.Services;

public class PKOService : IPKOService
{
    public PKOResult CalculateElimination(decimal eliminatedBounty, 
        decimal eliminatorBounty)
    {
        if (eliminatedBounty < 0) throw new ArgumentOutOfRangeException(nameof(eliminatedBounty));
        if (eliminatorBounty < 0) throw new ArgumentOutOfRangeException(nameof(eliminatorBounty));

        // Halves to cents with midpoints away from zero, and the bounty takes what is left. Cash
        // plus added always equals the input: 10.01 gives 5.01 cash and 5.00 added.
        var cashAwarded = Math.Round(eliminatedBounty / 2m, 2, MidpointRounding.AwayFromZero);
        var bountyAdded = eliminatedBounty - cashAwarded;
        var newBounty = eliminatorBounty + bountyAdded;

        return new PKOResult(cashAwarded, bountyAdded, newBounty);
    }

    public PKOResult[] SplitElimination(decimal eliminatedBounty, 
        decimal[] eliminatorBounties)
    {
        // A null or empty list returns before anything is checked, so a negative bounty is not
        // rejected in this case.
        if (eliminatorBounties == null || eliminatorBounties.Length == 0)
            return Array.Empty<PKOResult>();

        var n = eliminatorBounties.Length;
        // Each share is truncated to cents, and the leftover goes to the first eliminator. For
        // example, 10 split among 3 gives 3.34, 3.33 and 3.33.
        var split = Math.Round(eliminatedBounty / n, 2, MidpointRounding.ToZero);
        var remainder = eliminatedBounty - (split * n);

        var results = new PKOResult[n];
        for (int i = 0; i < n; i++)
        {
            var thisSplit = split + (i == 0 ? remainder : 0);
            results[i] = CalculateElimination(thisSplit, eliminatorBounties[i]);
        }
        return results;
    }
}
