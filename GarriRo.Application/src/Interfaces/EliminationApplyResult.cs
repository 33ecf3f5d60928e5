using GarriRo.Application.Services;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Summary of a successful KO application: the persisted
/// <c>EliminationEvent</c> id, the final rank assigned to the
/// eliminated player, the bounty-pay result, the count of seats
/// vacated/released by balance moves, and the post-elimination alive
/// count (handy for the "X players remaining" badge on the host UI).
/// </summary>
public sealed record EliminationApplyResult(
    int EliminationId,
    int FinalRank,
    BountyAwardResult Award,
    int SeatsCleared,
    int AliveAfter,
    int TotalPlayers);
