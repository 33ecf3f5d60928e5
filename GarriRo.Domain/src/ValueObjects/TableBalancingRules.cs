namespace GarriRo.Domain.ValueObjects;

/// <summary>
/// When tables are balanced: the largest allowed gap in seated players and whether tables may close.
/// </summary>
public sealed record TableBalancingRules(bool AllowMerge, int Threshold)
{
    public static TableBalancingRules Default { get; } = new(true, 1);
}
