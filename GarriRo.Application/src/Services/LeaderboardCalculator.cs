/*
 * Turns one player's result in one tournament into leaderboard points: the NCalc expression, or
 * the default when it is blank, is evaluated with the tournament figures as parameters, then
 * multiplied by the formula's multiplier, given flat bonuses and rounded to two places.
 */
using System.Linq;
using NCalc;
using GarriRo.Domain.Entities;

namespace GarriRo.Application.Services;

/// <summary>
/// Evaluates the leaderboard formula (NCalc) against data from one tournament.
/// Supported variables: position, totalPlayers, buyIn, prizeWon, isWinner, isFinalTable.
/// </summary>
public record LeaderboardCalcInput(
    int PlayerId,
    int Position,
    int TotalPlayers,
    decimal BuyIn,
    decimal PrizeWon,
    bool IsWinner,
    bool IsFinalTable,
    bool IsBubbleKiller);

public class LeaderboardCalculator
{
    public const string DefaultFormula =
        "(totalPlayers - position + 1) * Sqrt(buyIn) * (totalPlayers / 10)";

    public decimal Calculate(LeaderboardFormula formula, LeaderboardCalcInput input)
    {
        if (formula is null) throw new ArgumentNullException(nameof(formula));

        var expression = new Expression(string.IsNullOrWhiteSpace(formula.Expression)
            ? DefaultFormula
            : formula.Expression);

        // Parameters are doubles so division in an expression stays fractional; with the default
        // formula, 20 players and a 100 buy-in, first place gives 20 * 10 * 2 = 400.
        expression.Parameters["position"] = (double)input.Position;
        expression.Parameters["totalPlayers"] = (double)input.TotalPlayers;
        expression.Parameters["buyIn"] = (double)input.BuyIn;
        expression.Parameters["prizeWon"] = (double)input.PrizeWon;
        expression.Parameters["isWinner"] = input.IsWinner ? 1 : 0;
        expression.Parameters["isFinalTable"] = input.IsFinalTable ? 1 : 0;

        decimal baseScore;
        try
        {
            var result = expression.Evaluate();
            baseScore = result switch
            {
                double d => (decimal)d,
                decimal m => m,
                int i => i,
                long l => l,
                _ => Convert.ToDecimal(result)
            };
        }
        catch
        {
            // Broken formula → zero score; don't crash the system
            baseScore = 0;
        }

        // Bonuses are added after the multiplier, so they are not scaled by it; a winner gets the
        // winner bonus but never the final-table one, and the bubble-killer bonus stacks on
        // either.
        baseScore *= formula.BuyInMultiplier;

        if (input.IsWinner) baseScore += formula.WinnerBonus;
        if (input.IsFinalTable && !input.IsWinner) baseScore += formula.FinalTableBonus;
        if (input.IsBubbleKiller) baseScore += formula.BubbleKillerBonus;

        // Never negative
        return Math.Max(0, Math.Round(baseScore, 2, MidpointRounding.AwayFromZero));
    }
}
