namespace GarriRo.Infrastructure.Network.Contracts;

/// <summary>
/// Response returned to the companion after a player elimination. Carries the new
/// elimination id and the victim's final rank.
/// <para>
/// <c>CashAwarded</c> is the cash paid out for the elimination.
/// </para>
/// <para>
/// <c>BountyAbsorbed</c> is the bounty that moved from the victim to the eliminator, and
/// <c>EliminatorNewBounty</c> is the eliminator's bounty after that transfer.
/// <c>SeatsCleared</c> is the number of other seats cleared as part of the elimination.
/// </para>
/// </summary>
public sealed record EliminateResponse(
    bool Ok,
    int EliminationId,
    int FinalRank,
    decimal CashAwarded,
    decimal BountyAbsorbed,
    decimal EliminatorNewBounty,
    int SeatsCleared);
