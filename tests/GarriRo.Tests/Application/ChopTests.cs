/*
 * Tests the ICM chop calculator, which splits payouts by each stack's chance of finishing in each
 * place, rounds to the cent and returns one shared empty result when nothing can be split.
 */
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.ValueObjects;

namespace GarriRo.Tests.Application;

public class ChopTests
{
    private readonly ICMChopCalculator _icm = new();

    private static ChopPlayerInput P(int id, long stack) => new(id, stack);

    [Fact]
    public void Each_player_gets_the_payouts_weighted_by_the_chance_of_each_place()
    {
        var result = _icm.CalculateIcmDeal([P(1, 50), P(2, 30), P(3, 20)], [50m, 30m, 20m]);

        // Player 2 worked: first 0.3 × 50 = 15, second (0.5 × 30/50 + 0.2 × 30/80) × 30 = 11.25,
        // third 0.325 × 20 = 6.5, total 32.75.
        Assert.Equal([38.39m, 32.75m, 28.86m], result.Shares.Select(s => s.Amount));
        Assert.Equal([1, 2, 3], result.Shares.Select(s => s.PlayerId));
        Assert.Equal(100m, result.TotalDistributed);
    }

    [Fact]
    public void The_rounding_drift_goes_to_the_biggest_stack_so_the_total_is_exact()
    {
        var result = _icm.CalculateIcmDeal([P(1, 10), P(2, 10), P(3, 10)], [100m]);

        // 100 / 3 rounds to 33.33 three times, 99.99, and the missing cent goes to the first of
        // the equal stacks.
        Assert.Equal([33.34m, 33.33m, 33.33m], result.Shares.Select(s => s.Amount));
        Assert.Equal(100m, result.TotalDistributed);
    }

    [Fact]
    public void The_reserved_share_is_carved_off_first_and_payouts_past_the_players_are_left_out()
    {
        // The 10% comes from the first payout only: 100 of 1000 is reserved, 250 for an
        // unreachable third place is dropped, and 900 + 500 are split evenly.
        var result = _icm.CalculateIcmDeal([P(1, 500), P(2, 500)], [1000m, 500m, 250m], reservedForWinnerPercent: 10m);

        Assert.Equal(100m, result.ReservedForWinner);
        Assert.Equal([700m, 700m], result.Shares.Select(s => s.Amount));
        Assert.Equal(1400m, result.TotalDistributed);
    }

    [Fact]
    public void Nothing_to_share_gives_an_empty_chop()
    {
        Assert.Same(ChopResult.Empty, _icm.CalculateIcmDeal([], [100m]));
        Assert.Same(ChopResult.Empty, _icm.CalculateIcmDeal([P(1, 10)], []));
        Assert.Same(ChopResult.Empty, _icm.CalculateIcmDeal([P(1, 0), P(2, 0)], [100m, 50m]));
    }
}
