namespace GarriRo.Infrastructure.Network.Contracts;

/// <summary>
/// A single row of <see cref="LeaderboardWebDto"/>, keyed by the player's name.
/// </summary>
/// <param name="Rank">Placement on the leaderboard.</param>
/// <param name="PlayerName">The player's name.</param>
/// <param name="Points">Accumulated points in the selected period.</param>
/// <param name="TournamentsPlayed">Number of tournaments the player appeared in.</param>
/// <param name="Wins">Number of tournaments the player won.</param>
/// <param name="FinalTables">Number of final tables the player reached.</param>
public sealed record LeaderboardWebRow(
    int Rank,
    string PlayerName,
    decimal Points,
    int TournamentsPlayed,
    int Wins,
    int FinalTables);
