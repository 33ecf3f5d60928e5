using System.Text.Json;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Services;

/// <summary>Turns a tournament's payout configuration into a concrete, ordered list of place awards.</summary>
/// <remarks>
/// Pure and stateless — identical inputs give identical outputs. Rounding works in minor units: each place
/// first gets the floor of its entitlement, the units lost to flooring go one at a time to the places with the
/// largest fractional remainders (the lower place on a tie), and anything still left over goes to the place
/// with the largest percentage. The distribution therefore always sums to the pool exactly.
/// </remarks>
public static class PrizeDistributionCalculator
{
    /// <remarks>
    /// Standard percentages, one row per paid-place count — index 0 is the 1-paid row. Each row sums to 100.
    ///
    /// Past the end of the table the curve is generated on the fly from the rank weights
    /// <c>1 / (r + CurveOffset)</c> for <c>r = 1…paidPlaces</c>, normalised to 100.
    /// </remarks>
    private static readonly double[][] Curves =
    {
        new[] { 100.0 }, // 1
        new[] { 65.0, 35.0 }, // 2
        new[] { 50.0, 30.0, 20.0 }, // 3
        new[] { 40.0, 25.0, 20.0, 15.0 }, // 4
        new[] { 35.0, 22.0, 18.0, 15.0, 10.0 }, // 5
        new[] { 30.0, 20.0, 15.0, 13.0, 12.0, 10.0 }, // 6
        new[] { 28.0, 18.0, 14.0, 12.0, 10.0, 9.0, 9.0 }, // 7
        new[] { 25.0, 17.0, 13.0, 11.0, 10.0, 9.0, 8.0, 7.0 }, // 8
        new[] { 24.0, 16.0, 12.0, 10.0, 9.0, 8.0, 8.0, 7.0, 6.0 }, // 9
        new[] { 22.0, 15.0, 11.0, 9.0, 8.0, 8.0, 7.0, 7.0, 7.0, 6.0 }, // 10
    };

    /// <summary>Offset <c>X</c> in the <c>1 / (Rank + X)</c> weighting used beyond <see cref="Curves"/>.</summary>
    public const double CurveOffset = 1.5;

    /// <summary>
    /// Custom payout JSON is read with case-insensitive property names, so "place" and "Place" both
    /// bind to the row records.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOptions =
        new() { PropertyNameCaseInsensitive = true };

    // ---------------------------------------------------------------------
    // Paid places
    // ---------------------------------------------------------------------

    /// <summary>How many players are in the money for a given field size.</summary>
    /// <remarks>
    /// <see cref="PaidPlaceTypes.Percentage"/> is ceiling-rounded: 12% of 8 entrants is 0.96 → 1.
    /// <see cref="PaidPlaceTypes.Absolute"/> is a fixed count. Either way the result is capped to the field
    /// size and floored at one.
    /// </remarks>
    public static int PaidPlaces(string paidPlacesType, decimal paidPlacesValue, int entrants)
    {
        // With no entrants nothing is paid, so this returns 0 rather than the usual minimum of
        // one.
        if (entrants <= 0) return 0;
        // Any type other than Absolute, including an unknown or null string, is treated as a
        // percentage of the field.
        var raw = string.Equals(paidPlacesType, PaidPlaceTypes.Absolute, StringComparison.OrdinalIgnoreCase)
            ? (int)Math.Round(paidPlacesValue, MidpointRounding.AwayFromZero)
            : (int)Math.Ceiling(entrants * (double)paidPlacesValue / 100.0 - 1e-9);
        // The clamp also absorbs zero, negative or oversized configured values: 0% still pays one
        // place, and 15 absolute with 9 entrants pays 9.
        return Math.Clamp(raw, 1, entrants);
    }

    // ---------------------------------------------------------------------
    // Curves
    // ---------------------------------------------------------------------

    /// <summary>Standard percentages for 1..<paramref name="paidPlaces"/> places, summing to 100.</summary>
    public static IReadOnlyList<decimal> StandardPercentages(int paidPlaces)
    {
        if (paidPlaces <= 0) return Array.Empty<decimal>();
        if (paidPlaces <= Curves.Length)
            return Curves[paidPlaces - 1].Select(v => (decimal)v).ToList();

        // With 11 places the weights run 1/2.5 … 1/12.5, so first place gets about 20.6% and
        // eleventh about 4.1%.
        var raw = Enumerable.Range(1, paidPlaces).Select(r => 1.0 / (r + CurveOffset)).ToArray();
        var sum = raw.Sum();
        // These values go through double, so they sum to 100 only approximately; Distribute's
        // final top-place adjustment absorbs the difference.
        return raw.Select(w => (decimal)(100.0 * w / sum)).ToList();
    }

    // ---------------------------------------------------------------------
    // Distribution
    // ---------------------------------------------------------------------

    /// <summary>Resolves a tournament's payout configuration into concrete place awards.</summary>
    public static PrizeDistribution ForTournament(Tournament tournament, int entrants, decimal moneyPrizePool)
    {
        ArgumentNullException.ThrowIfNull(tournament);

        var unit = tournament.RewardType;
        if (entrants <= 0) return PrizeDistribution.Empty(unit);

        if (unit == RewardType.Points)
        {
            // Points are whole numbers; the pool is a whole number of points. No decimals.
            if (tournament.PayoutDistribution == PayoutDistribution.Custom)
            {
                // Custom points are fixed amounts, not shares. Rows for places beyond the field
                // are dropped and negative points count as zero.
                var custom = ParsePoints(tournament.PointsStructureJson)
                    .Where(r => r.Place <= entrants)
                    .Select(r => (r.Place, (decimal)Math.Max(0, r.Points)));
                // The pool here is whatever the remaining custom rows add up to, not the
                // tournament's PointsPool.
                return FromAmounts(unit, ToSortedArray(custom));
            }

            var paid = PaidPlaces(tournament.PaidPlacesType, tournament.PaidPlacesValue, entrants);
            var pool = (decimal)Math.Max(0, tournament.PointsPool);
            return Distribute(unit, pool, StandardPercentages(paid), decimals: 0);
        }

        // Money. Without a prize pool there is nothing to show yet.
        if (moneyPrizePool <= 0m) return PrizeDistribution.Empty(unit);

        if (tournament.PayoutDistribution == PayoutDistribution.Custom)
        {
            var custom = ParsePercentages(tournament.PayoutPercentagesJson)
                .Where(r => r.Place <= entrants)
                .Select(r => (r.Place, Math.Max(0m, r.Percent)));
            var customArray = ToSortedArray(custom);
            var customSum = customArray.Sum();
            // With all rows zero, negative or beyond the field, there is nothing to scale, so the
            // distribution is empty.
            if (customSum <= 0m) return PrizeDistribution.Empty(unit);

            return Distribute(unit, moneyPrizePool, customArray.Select(c => c * 100m / customSum).ToList(), decimals: 2);
        }

        var moneyPaid = PaidPlaces(tournament.PaidPlacesType, tournament.PaidPlacesValue, entrants);
        return Distribute(unit, moneyPrizePool, StandardPercentages(moneyPaid), decimals: 2);
    }

    /// <summary>Applies percentage rules to a pool, returning exact amounts that reconcile to the penny.</summary>
    /// <param name="percentages">Rules indexed by place (position 0 = place 1). Need not sum to exactly 100.</param>
    /// <param name="decimals">2 for money (pence), 0 for points (whole numbers).</param>
    public static PrizeDistribution Distribute(RewardType unit, decimal pool, IReadOnlyList<decimal> percentages, int decimals)
    {
        if (pool <= 0m || percentages.Count == 0) return PrizeDistribution.Empty(unit);

        // Work in minor units (pennies) while rounding.
        decimal scale = 1m;
        for (var i = 0; i < decimals; i++) scale *= 10m;

        // For a pool of 100.00 split 50/30/20, the entitlements in pennies are 5000, 3000 and
        // 2000.
        var rawMinor = percentages.Select(p => pool * p / 100m * scale).ToArray(); // exact entitlement, fractional
        var floors = rawMinor.Select(decimal.Floor).ToArray();

        // Hand the units lost to flooring out, one at a time, to the entries furthest above their floor;
        // on a tie the lower place goes first.
        var remainderToPool = (long)(Math.Floor(pool * scale) - floors.Sum());
        // A remainder larger than the number of places is capped, so each place gets at most one
        // extra unit here; the rest goes to the top place below.
        var recipientCount = (int)Math.Clamp(remainderToPool, 0L, rawMinor.Length);
        foreach (var i in Enumerable.Range(0, rawMinor.Length).OrderByDescending(i => rawMinor[i] - floors[i]).ThenBy(i => i)
                     .Take(recipientCount))
            floors[i] += 1m;

        var amounts = floors.Select(f => f / scale).ToArray();

        // Anything still unallocated goes to the place with the largest percentage (the first one on a tie),
        // so the sum is exact regardless of how the rules were configured.
        var topIndex = 0;
        for (var i = 1; i < percentages.Count; i++)
            if (percentages[i] > percentages[topIndex]) topIndex = i;
        // A pool with more decimals than the scale, such as 10.005 in money, leaves a sub-penny
        // residue that ends up on the top place.
        amounts[topIndex] += pool - amounts.Sum();

        var awards = amounts
            .Select((amount, i) => new PlaceAward(i + 1, amount, decimal.Round(percentages[i], 2, MidpointRounding.AwayFromZero)))
            .ToList();

        return new PrizeDistribution(unit, pool, awards);
    }

    /// <summary>
    /// Later duplicate places overwrite earlier ones. The array runs up to the highest place with a
    /// positive amount, and gaps are left as zero awards.
    /// </summary>
    private static decimal[] ToSortedArray(IEnumerable<(int Place, decimal Amount)> rows)
    {
        var byPlace = new Dictionary<int, decimal>();
        foreach (var (place, amount) in rows)
            if (place >= 1) byPlace[place] = amount;

        // Trailing places that hold only zero are cut off, so they produce no award rows.
        var maxPlace = byPlace.Where(kv => kv.Value > 0m).Select(kv => kv.Key).DefaultIfEmpty(0).Max();
        if (maxPlace == 0) return Array.Empty<decimal>();

        var arr = new decimal[maxPlace];
        foreach (var (place, amount) in byPlace)
            if (place <= arr.Length) arr[place - 1] = amount;
        return arr;
    }

    private static PrizeDistribution FromAmounts(RewardType unit, decimal[] amounts)
    {
        // Points awards are used exactly as given, with no rounding, because they are whole
        // numbers.
        var pool = amounts.Sum();
        if (pool <= 0m) return PrizeDistribution.Empty(unit);

        // Each place's percentage is reported against the sum of the fixed amounts.
        var awards = amounts.Select((a, i) => new PlaceAward(i + 1, a, decimal.Round(a * 100m / pool, 2, MidpointRounding.AwayFromZero))).ToList();
        return new PrizeDistribution(unit, pool, awards);
    }

    // ---------------------------------------------------------------------
    // JSON helpers — rows in code, JSON on the entity.
    // ---------------------------------------------------------------------

    public sealed record PointsRow(int Place, int Points);
    public sealed record PercentRow(int Place, decimal Percent);

    public static IReadOnlyList<PointsRow> ParsePoints(string? json)
        => Parse<PointsRow>(json).Where(r => r.Place >= 1).ToList();

    public static IReadOnlyList<PercentRow> ParsePercentages(string? json)
        => Parse<PercentRow>(json).Where(r => r.Place >= 1).ToList();

    public static string SerializePoints(IEnumerable<PointsRow> rows)
        => JsonSerializer.Serialize(rows.OrderBy(r => r.Place).ToList());

    public static string SerializePercentages(IEnumerable<PercentRow> rows)
        => JsonSerializer.Serialize(rows.OrderBy(r => r.Place).ToList());

    private static List<T> Parse<T>(string? json)
    {
        // Null, blank or malformed JSON all yield an empty list, which callers turn into an empty
        // distribution.
        if (string.IsNullOrWhiteSpace(json)) return new List<T>();
        try
        {
            return JsonSerializer.Deserialize<List<T>>(json, JsonOptions) ?? new List<T>();
        }
        catch (JsonException)
        {
            return new List<T>();
        }
    }

    /// <summary>Formats an amount for display with the unit's own symbol — € for money, Pts for points.</summary>
    public static string Format(decimal amount, RewardType unit, bool wholeUnits = false)
        => unit == RewardType.Points
            ? $"{amount.ToString("N0", MoneyFormat.Culture)} {UnitLabels.Points}"
            : wholeUnits ? MoneyFormat.WholeEuros(amount) : MoneyFormat.Euros(amount);
}
