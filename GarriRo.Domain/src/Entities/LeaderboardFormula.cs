namespace GarriRo.Domain.Entities;

/// <summary>
/// An NCalc scoring formula for the leaderboard, with its bonuses.
/// </summary>
public class LeaderboardFormula
{
    public int Id { get; set; }

    public string Name { get; set; } = string.Empty;

    public string Expression { get; set; } = string.Empty;

    public decimal WinnerBonus { get; set; }

    public decimal FinalTableBonus { get; set; }

    public decimal BubbleKillerBonus { get; set; }

    public decimal BuyInMultiplier { get; set; } = 1m;

    public bool IsActive { get; set; }
}
