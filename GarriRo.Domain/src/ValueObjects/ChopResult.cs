namespace GarriRo.Domain.ValueObjects;

/// <summary>
/// One player's part of a deal: the exact ICM equity and the rounded amount paid.
/// </summary>
public sealed record ChopShare(int PlayerId, decimal Equity, decimal Amount);

/// <summary>
/// The outcome of a chop; <see cref="ReservedForWinner"/> is kept back and played for.
/// </summary>
public sealed record ChopResult(IReadOnlyList<ChopShare> Shares, decimal TotalDistributed, decimal ReservedForWinner)
{
    public static ChopResult Empty { get; } = new(Array.Empty<ChopShare>(), 0m, 0m);
}
