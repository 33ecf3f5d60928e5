using System;

namespace GarriRo.Application.Services;

/// <summary>
/// Application-layer service for prize pool calculations.
/// Deterministic business logic — all decimal arithmetic.
/// </summary>
public class PrizePoolCalculator
{
    /// <summary>Calculates the prize pool: (buy-in × player count) - rake.</summary>
    /// <param name="buyInAmount">Buy-in amount per player (must be non-negative)</param>
    /// <param name="playerCount">Number of players (must be non-negative)</param>
    /// <param name="rakeAmount">Rake amount (fixed amount, must be non-negative)</param>
    /// <param name="rakePercentage">Rake percentage (0-100). If greater than 0, takes precedence over rakeAmount</param>
    /// <returns>Prize pool amount (minimum 0)</returns>
    /// <exception cref="ArgumentOutOfRangeException">Thrown when buyInAmount or playerCount is negative</exception>
    public decimal Calculate(decimal buyInAmount, int playerCount, decimal rakeAmount, decimal rakePercentage = 0m)
    {
        // Validation runs before the try, so these exceptions reach the caller instead of being
        // caught below.
        if (playerCount < 0) throw new ArgumentOutOfRangeException(nameof(playerCount), "Player count must be non-negative");
        if (buyInAmount < 0) throw new ArgumentOutOfRangeException(nameof(buyInAmount), "Buy-in amount must be non-negative");

        try
        {
            var totalCollected = buyInAmount * playerCount;

            // If rake percentage is set, calculate rake from percentage with rounding
            decimal actualRake;
            // A percentage above zero replaces the fixed rake entirely, and a zero or negative
            // percentage falls back to rakeAmount.
            if (rakePercentage > 0m)
            {
                // Math.Round uses banker's rounding by default: a 2.5% rake on 10.10 is 0.2525,
                // which rounds to 0.25.
                actualRake = Math.Round(totalCollected * rakePercentage / 100m, 2);
            }
            else
            {
                actualRake = rakeAmount;
            }

            // A negative rakeAmount is not rejected, so it raises the pool above the amount
            // collected.
            var result = totalCollected - actualRake;

            // Ensure prize pool is never negative
            return result < 0m ? 0m : result;
        }
        catch (OverflowException)
        {
            // An overflowing buy-in times player count saturates to decimal.MaxValue instead of
            // throwing.
            return decimal.MaxValue;
        }
    }
}
