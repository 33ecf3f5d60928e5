using GarriRo.Domain.Enums;

namespace GarriRo.Domain.Entities;

/// <summary>
/// A player's standing on the leaderboard of one period.
/// </summary>
public class LeaderboardEntry
{
    public int Id { get; set; }

    public LeaderboardPeriod Period { get; set; }

    public int PlayerId { get; set; }

    public Player? Player { get; set; }

    public decimal Points { get; set; }

    public int Rank { get; set; }

    public int Wins { get; set; }

    public int FinalTables { get; set; }
}
