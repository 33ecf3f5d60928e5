/*
 * Checks the prize arithmetic. PrizePoolCalculator turns buy-ins and rake into a pool,
 * PayoutCalculator turns a pool and a mode into amounts, and PrizeDistributionCalculator decides
 * the number of paid places and splits money or points among them. The distribution cases fix
 * rounding to cents, where leftovers go, the generated curve past ten places, and custom JSON
 * structures with bad or unusable input.
 */
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Tests.Application;

public class PrizeCalculatorTests
{
    [Fact]
    public void A_rake_percentage_replaces_the_fixed_rake_and_the_pool_never_goes_negative()
    {
        var pool = new PrizePoolCalculator();
        // 5 % of 10.50 is 0.525, rounded half to even: 0.52.
        Assert.Equal(9.98m, pool.Calculate(10.50m, 1, rakeAmount: 100m, rakePercentage: 5m));
        // Three buy-ins of 10 less a 50 rake would go below zero, so the pool stops at 0.
        Assert.Equal(0m, pool.Calculate(10m, 3, rakeAmount: 50m));
    }

    [Fact]
    public void The_prize_pool_rejects_negative_inputs_and_saturates_on_overflow()
    {
        var pool = new PrizePoolCalculator();
        Assert.Throws<ArgumentOutOfRangeException>(() => pool.Calculate(10m, -1, 0m));
        Assert.Throws<ArgumentOutOfRangeException>(() => pool.Calculate(-10m, 5, 0m));
        // decimal.MaxValue × 2 would overflow; the result is held at decimal.MaxValue instead of
        // throwing.
        Assert.Equal(decimal.MaxValue, pool.Calculate(decimal.MaxValue, 2, 0m));
    }

    [Fact]
    public void Payouts_round_to_cents_in_every_mode()
    {
        var payouts = new PayoutCalculator();
        // Percentage values are shares of the 1000 pool: 12.5 % is 125, and 33.333 % is 333.33
        // after rounding.
        Assert.Equal([125m, 333.33m], payouts.Calculate(1000m, PayoutMode.Percentage, [12.5m, 33.333m]));
        // Fixed and Custom values are amounts, only rounded to cents: 10.126 becomes 10.13 and
        // 99.994 becomes 99.99.
        Assert.Equal([10.13m], payouts.Calculate(1000m, PayoutMode.Fixed, [10.126m]));
        Assert.Equal([99.99m], payouts.Calculate(1000m, PayoutMode.Custom, [99.994m]));
    }

    [Fact]
    public void Payouts_need_values_and_a_known_mode()
    {
        var payouts = new PayoutCalculator();
        Assert.Throws<ArgumentNullException>(() => payouts.Calculate(100m, PayoutMode.Percentage, null!));
        Assert.Throws<ArgumentOutOfRangeException>(() => payouts.Calculate(100m, (PayoutMode)9, [50m]));
    }

    /// <summary>
    /// In these five cases the count is the percentage of the field or the absolute value, rounded,
    /// then held between one place and the number of entrants.
    /// </summary>
    [Theory]
    [InlineData("Percent", 12, 8, 1)]   // 0.96 rounds up
    [InlineData("Fixed", 2.5, 10, 3)]   // a count rounds half away from zero
    [InlineData("fixed", 15, 9, 9)]     // capped to the field; the type ignores case
    [InlineData("Percent", 0, 10, 1)]   // at least one place
    [InlineData("Percent", 10, 0, 0)]   // no entrants, nothing paid
    public void Paid_places_round_up_and_stay_within_the_field(string type, double value, int entrants, int expected)
        => Assert.Equal(expected, PrizeDistributionCalculator.PaidPlaces(type, (decimal)value, entrants));

    [Fact]
    public void Rounding_leftovers_go_to_the_largest_remainders_and_the_total_is_exact()
    {
        var third = 100m / 3;
        // Each share is a third of 100, which rounds down to 33.33. The leftover cent goes to a
        // single place, and with equal remainders the first one gets it, so the total is exactly
        // 100.
        var even = PrizeDistributionCalculator.Distribute(RewardType.Money, 100m, [third, third, third], 2);
        Assert.Equal([33.34m, 33.33m, 33.33m], even.Places.Select(p => p.Amount));

        // 10.005 cannot be split in cents: the sub-cent goes to the largest share, place 2.
        var odd = PrizeDistributionCalculator.Distribute(RewardType.Money, 10.005m, [30m, 70m], 2);
        // 30 % is 3.0015, cut to 3; 70 % is 7.0035, cut to 7. The remaining 0.005 is added to 7,
        // so the total stays 10.005.
        Assert.Equal([3m, 7.005m], odd.Places.Select(p => p.Amount));
    }

    [Fact]
    public void Past_ten_places_the_curve_is_generated_and_still_sums_to_the_pool()
    {
        var t = new Tournament { PaidPlacesType = PaidPlaceTypes.Absolute, PaidPlacesValue = 11 };
        // Eleven absolute paid places out of 40 entrants go past ten, so the payout curve is
        // generated.
        var places = PrizeDistributionCalculator.ForTournament(t, 40, 1000m).Places;

        Assert.Equal(11, places.Count);
        Assert.Equal(1000m, places.Sum(p => p.Amount));
        Assert.Equal(21.48m, places[0].Percentage); // weight 1/2.5 of the sum of 1/(r + 1.5)
        // Each place pays strictly more than the next one down.
        Assert.True(places.Zip(places.Skip(1)).All(p => p.First.Amount > p.Second.Amount));
    }

    [Fact]
    public void Custom_points_are_fixed_amounts_cut_to_the_field()
    {
        var t = new Tournament
        {
            RewardType = RewardType.Points,
            PayoutDistribution = PayoutDistribution.Custom,
            PointsStructureJson = """[{"place":1,"points":100},{"place":2,"points":-5},{"place":3,"points":50},{"place":9,"points":10}]"""
        };
        // A zero money pool with five entrants; the points structure provides the pool.
        var distribution = PrizeDistributionCalculator.ForTournament(t, 5, 0m);

        // The pool is the sum of the kept points, 100 + 0 + 50; place 9 is not included.
        Assert.Equal(150m, distribution.Pool);
        // Place 2's negative points become 0, and place 9 is dropped because only five players
        // entered.
        Assert.Equal([100m, 0m, 50m], distribution.Places.Select(p => p.Amount));
    }

    [Fact]
    public void Custom_money_shares_are_rescaled_and_unusable_input_gives_no_places()
    {
        var t = new Tournament
        {
            PayoutDistribution = PayoutDistribution.Custom,
            PayoutPercentagesJson = """[{"Place":1,"Percent":60},{"Place":2,"Percent":20}]"""
        };
        // The 60 and 20 shares add up to 80, so they are scaled to 75 % and 25 % of 200, giving
        // 150 and 50.
        Assert.Equal([150m, 50m], PrizeDistributionCalculator.ForTournament(t, 10, 200m).Places.Select(p => p.Amount));
        // A zero pool gives no places rather than places paying zero.
        Assert.Empty(PrizeDistributionCalculator.ForTournament(t, 10, 0m).Places);

        t.PayoutPercentagesJson = "not json";
        // JSON that cannot be parsed gives no places instead of an exception.
        Assert.Empty(PrizeDistributionCalculator.ForTournament(t, 10, 200m).Places);
    }
}
