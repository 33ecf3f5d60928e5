using GarriRo.Domain.Enums;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Relative odds of each Space KO rarity; a rarity with weight 0 is never drawn.
/// </summary>
public sealed record SpaceKORarityWeights(double Common, double Rare, double Epic, double Legend)
{
    public static SpaceKORarityWeights Default { get; } = new(60, 30, 8, 2);

    public double For(SpaceKORarity rarity) => rarity switch
    {
        SpaceKORarity.Common => Common,
        SpaceKORarity.Rare => Rare,
        SpaceKORarity.Epic => Epic,
        SpaceKORarity.Legend => Legend,
        _ => 0d,
    };
}
