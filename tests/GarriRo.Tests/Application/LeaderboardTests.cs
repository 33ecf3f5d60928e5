/*
 * Checks LeaderboardCalculator.Calculate. A formula expression over one player's result is scaled
 * by a buy-in multiplier, and flat bonuses are added afterwards; results are clamped at zero and
 * cut to two decimals.
 */
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;

namespace GarriRo.Tests.Application;

public class LeaderboardTests
{
    private readonly LeaderboardCalculator _calculator = new();

    /// <summary>
    /// Builds one player's input. The leading 1 is the same in every case, and the defaults are a
    /// 100 buy-in, no prize and no bonus flags.
    /// </summary>
    private static LeaderboardCalcInput Input(int position, int players, decimal buyIn = 100m, decimal prize = 0m,
        bool winner = false, bool finalTable = false, bool bubbleKiller = false) =>
        new(1, position, players, buyIn, prize, winner, finalTable, bubbleKiller);

    [Fact]
    public void The_default_formula_scores_place_buy_in_and_field_size_in_doubles()
    {
        // (25 - 1 + 1) * Sqrt(100) * (25 / 10) = 25 * 10 * 2.5
        Assert.Equal(625m, _calculator.Calculate(new LeaderboardFormula(), Input(1, 25)));
    }

    [Fact]
    public void Bonuses_are_added_after_the_multiplier_and_a_winner_gets_no_final_table_bonus()
    {
        var formula = new LeaderboardFormula
        {
            Expression = "prizeWon / 10 + isWinner * 5", BuyInMultiplier = 2m,
            WinnerBonus = 100m, FinalTableBonus = 30m, BubbleKillerBonus = 7m
        };

        // Winner with a 1000 prize: (1000/10 + 5) × 2 = 210, plus the 100 winner bonus, gives 310.
        // The 30 final-table bonus is left out.
        Assert.Equal(310m, _calculator.Calculate(formula, Input(1, 50, prize: 1000m, winner: true, finalTable: true)));
        // Sixth place with a 200 prize: (20 + 0) × 2 = 40, plus 30 for the final table and 7 for
        // the bubble kill, gives 77.
        Assert.Equal(77m, _calculator.Calculate(formula, Input(6, 50, prize: 200m, finalTable: true, bubbleKiller: true)));
    }

    [Fact]
    public void A_broken_formula_scores_zero_and_scores_never_go_negative_or_past_two_decimals()
    {
        // 'position +' does not parse, so the expression scores 0, but the 7 bubble-killer bonus
        // is still added.
        Assert.Equal(7m, _calculator.Calculate(new LeaderboardFormula { Expression = "position +", BubbleKillerBonus = 7m }, Input(3, 10, bubbleKiller: true)));
        // 3 − 100 = −97 is clamped to 0.
        Assert.Equal(0m, _calculator.Calculate(new LeaderboardFormula { Expression = "position - 100" }, Input(3, 10)));
        // 10 / 3 = 3.333… is cut to 3.33.
        Assert.Equal(3.33m, _calculator.Calculate(new LeaderboardFormula { Expression = "10 / position" }, Input(3, 10)));
        Assert.Throws<ArgumentNullException>(() => _calculator.Calculate(null!, Input(1, 10)));
    }
}
