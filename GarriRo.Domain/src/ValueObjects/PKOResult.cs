namespace GarriRo.Domain.ValueObjects;

/// <summary>
/// The money of one progressive knockout: cash to the eliminator, bounty added to his head and his new bounty.
/// </summary>
public sealed record PKOResult(decimal CashAwarded, decimal BountyAdded, decimal EliminatorNewBounty);
