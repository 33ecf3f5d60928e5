namespace GarriRo.Application.Services;

/// <summary>
/// Decides whether a player may buy an add-on at the current level and what the add-on yields.
/// </summary>
public class AddOnService
{
    /// <summary>
    /// Apply an add-on for a player if rules allow.
    /// </summary>
    public AddOnResult ApplyAddOn(AddOnRule rule, int currentLevel, int playerAddOnsAlreadyUsed)
    {
        // A level equal to MaxLevel is still allowed. Only levels past it are refused.
        if (currentLevel > rule.MaxLevel)
            return new AddOnResult(false, ji.lc.b(), 0m, 0);
        // The per-player cap is checked after the level cap, so a late player over both limits
        // gets the level reason.
        if (playerAddOnsAlreadyUsed >= rule.MaxPerPlayer)
            return new AddOnResult(false, ji.lc.C(), 0m, 0);

        // With a MaxPerPlayer of 2, counts 0 and 1 pass and a count of 2 is refused.
        return new AddOnResult(true, null, rule.Price, rule.StackBonus);
    }

    public record AddOnRule(decimal Price, int StackBonus, int MaxLevel, int MaxPerPlayer);

    public record AddOnResult(
        bool Allowed,
        string? Reason,
        decimal AmountPaid,
        int StackAdded);
}
