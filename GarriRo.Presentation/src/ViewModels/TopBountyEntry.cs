/*
 * Immutable leaderboard entry pairing a rank and name with a decimal bounty amount.
 */
namespace GarriRo.Presentation.ViewModels;

public record TopBountyEntry(int Rank, string Name, decimal Amount);
