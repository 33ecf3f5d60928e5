namespace GarriRo.Infrastructure.Network.Contracts;

/// <summary>
/// Root payload of the companion leaderboard.
/// </summary>
/// <param name="Period">The selected period.</param>
/// <param name="GeneratedAtUtc">Server-side computation timestamp in UTC.</param>
/// <param name="Entries">Ranked list of players.</param>
public sealed record LeaderboardWebDto(
    string Period,
    DateTime GeneratedAtUtc,
    IReadOnlyList<LeaderboardWebRow> Entries);
