namespace GarriRo.Infrastructure.Network.Contracts;

/// <summary>
/// Response returned to the companion after a player rebuy. Reports the player's table and
/// seat together with the state after the rebuy: the rebuy count, the total buy-in paid and
/// the player's new bounty.
/// </summary>
public sealed record RebuyResponse(
    bool Ok,
    int TableId,
    int SeatNumber,
    int NewRebuyCount,
    decimal NewBuyInPaid,
    decimal NewBounty);
