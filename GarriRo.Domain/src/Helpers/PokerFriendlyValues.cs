using System;
using System.Linq;

namespace GarriRo.Domain.Helpers;

/// <summary>
/// Rounds chip values to poker-friendly increments.
/// </summary>
public static class PokerFriendlyValues
{
    /// <summary>
    /// Standard poker-friendly chip values (rounded to nearest)
    /// </summary>
    private static readonly int[] StandardValues =
    {
        25, 50, 75, 100, 150, 200, 300, 400, 500, 600, 800, 1000,
        1200, 1500, 2000, 2500, 3000, 4000, 5000, 6000, 8000,
        10000, 12000, 15000, 20000, 25000, 30000, 40000, 50000,
        60000, 75000, 100000, 150000, 200000, 300000
    };

    /// <summary>
    /// Rounds a chip amount to the nearest poker-friendly value.
    /// </summary>
    public static int RoundToPokerValue(int value)
    {
        // Anything at or below the smallest value, zero and negatives included, becomes 25. Above
        // 300000 the nearest entry is always 300000, so large inputs are clamped. On a tie MinBy
        // keeps the first, smaller value, e.g. 125 is 25 away from both 100 and 150 and becomes
        // 100.
        if (value <= StandardValues[0])
            return StandardValues[0];

        // Find the closest poker-friendly value
        return StandardValues.MinBy(v => Math.Abs(v - value));
    }
}
