using GarriRo.Domain.ValueObjects;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Chip count of one player taking part in a deal.
/// </summary>
public sealed record ChopPlayerInput(int TournamentPlayerId, decimal ChipCount);

public interface IChopService
{
    /// <summary>
    /// reservedForWinnerPercent keeps a share of the remaining payouts out of the ICM split; 0
    /// splits it all.
    /// </summary>
    ChopResult CalculateIcmDeal(
        IReadOnlyList<ChopPlayerInput> players,
        IReadOnlyList<decimal> remainingPayouts,
        decimal reservedForWinnerPercent = 0m);
}
