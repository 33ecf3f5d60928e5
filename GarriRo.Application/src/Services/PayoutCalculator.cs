/*
 * Turns a payout structure into amounts rounded to cents. Percentages are applied to the prize
 * pool, while fixed and custom values are rounded as given. The mode chooses the conversion, and
 * an unrecognised mode throws.
 */
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Services;

public class PayoutCalculator
{
    public IReadOnlyList<decimal> Calculate(decimal prizePool, PayoutMode mode, 
        IReadOnlyList<decimal> values)
    {
        if (values == null) throw new ArgumentNullException(nameof(values));
        return mode switch
        {
            PayoutMode.Percentage => PercentToAmounts(prizePool, values),
            PayoutMode.Fixed => ValueAmounts(values),
            PayoutMode.Custom => UseAbsAmounts(values),
            _ => throw new ArgumentOutOfRangeException(nameof(mode), mode, null)
        };
    }

    private static IReadOnlyList<decimal> PercentToAmounts(decimal prizePool, 
        IReadOnlyList<decimal> percentages) 
        => percentages.Select(p =>
        {
            // decimal.Round defaults to banker's rounding, so a pool of 50 at 12.345 percent gives
            // 6.1725, which rounds to 6.17. On overflow the amount clamps to the decimal maximum
            // or minimum by the pool's sign.
            try { return decimal.Round(prizePool * p / 100m, 2); }
            catch (OverflowException) { return prizePool >= 0 ? decimal.MaxValue : decimal.MinValue; }
        }).ToList();

    /// <summary>
    /// Rounds each value to cents with banker's rounding, so 0.125 becomes 0.12; negatives are
    /// kept.
    /// </summary>
    private static IReadOnlyList<decimal> ValueAmounts(IReadOnlyList<decimal> values) 
        => values.Select(v => decimal.Round(v, 2)).ToList();

    private static IReadOnlyList<decimal> UseAbsAmounts(IReadOnlyList<decimal> values) 
        => values.Select(v => decimal.Round(v, 2)).ToList();
}
