namespace GarriRo.Application.Services;

using GarriRo.Domain.Enums;

/// <summary>
/// The results of a tournament: its players' finishes and winnings in cash, points and bounties. Bounty totals are
/// also split into what was paid out, what is still in play and what is left unclaimed.
/// </summary>
public sealed record TournamentResults(
    int TournamentId,
    string TournamentName,
    RewardType Unit,
    bool HasBounties,
    bool IsOver,
    TournamentFinances Finances,
    IReadOnlyList<PlayerResult> Players)
{
    /// <summary>The prize money paid to all players.</summary>
    public decimal PrizePaid => Players.Sum(c => c.Prize);

    /// <summary>The bounty money paid to all players, including bounties kept on their own heads.</summary>
    public decimal BountiesPaid => Players.Sum(c => c.BountyCash + c.OwnBounty);

    /// <summary>The bounty money still in play.</summary>
    public decimal BountiesInPlay { get; init; }

    /// <summary>The part of the bounty pool that is neither paid nor in play.</summary>
    public decimal BountiesUnclaimed => Math.Max(0m, Finances.BountyPool - BountiesPaid - BountiesInPlay);

    /// <summary>The player who won the most, ties going to the better place.</summary>
    public PlayerResult? TopEarner => Players
        .Where(c => c.Won > 0m)
        .OrderByDescending(c => c.Won)
        .ThenBy(c => c.Place ?? int.MaxValue)
        .FirstOrDefault();

    /// <summary>The player with the most points, ties going to the better place.</summary>
    public PlayerResult? TopScorer => Players
        .Where(c => c.Points > 0)
        .OrderByDescending(c => c.Points)
        .ThenBy(c => c.Place ?? int.MaxValue)
        .FirstOrDefault();

    /// <summary>The player who collected the most bounty money, ties going to the better place.</summary>
    public PlayerResult? TopBountyHunter => Players
        .Where(c => c.BountyCash > 0m)
        .OrderByDescending(c => c.BountyCash)
        .ThenBy(c => c.Place ?? int.MaxValue)
        .FirstOrDefault();
}
