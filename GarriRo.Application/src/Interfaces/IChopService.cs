/*
 * ICM deal calculation from player inputs and remaining payouts; the winner reserve defaults to
 * zero.
 */
using GarriRo.Domain.ValueObjects;

namespace GarriRo.Application.Interfaces;

public interface IChopService
{
    ChopResult CalculateIcmDeal(
        IReadOnlyList<ChopPlayerInput> players,
        IReadOnlyList<decimal> remainingPayouts,
        decimal reservedForWinnerPercent = 0m);
}
