using System.Collections.Generic;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Chip race: when the lowest denomination is removed, each stack is rounded
/// to the new lowest value. Pure logic, no persistence.
/// </summary>
public interface IChipRaceCalculator
{
    /// <summary>
    /// The removed denomination and the new lowest value are chip values; stacks are rounded to
    /// multiples of the new lowest value.
    /// </summary>
    ChipRaceResult Compute(
        IReadOnlyList<ChipRaceEntry> entries,
        int removedDenominationValue,
        int newLowestDenominationValue);
}
