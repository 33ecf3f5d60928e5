/*
 * Records holding a chip race's inputs and outcome: chips removed per player, and each player's
 * exchange and race results alongside overall totals.
 */
namespace GarriRo.Application.Interfaces;

public sealed record ChipRaceEntry(
    int PlayerId,
    string PlayerName,
    int RemovedChipCount
);

public sealed record ChipRaceResult(
    int RemovedDenomValue,
    int NewLowestDenomValue,
    IReadOnlyList<ChipRacePlayerResult> Players,
    int TotalRaceChips,
    int TotalValueBefore,
    int TotalValueAfter
);

public sealed record ChipRacePlayerResult(
    int PlayerId,
    string PlayerName,
    int RemovedChipCount,
    int DirectExchangeChips,
    int RaceEntries,
    int RaceChipsWon)
{
    /// <summary>
    /// Adds chips from direct exchange and chips won in the race, e.g. 2 exchanged plus 1 won gives
    /// 3.
    /// </summary>
    public int TotalNewChips => DirectExchangeChips + RaceChipsWon;
}
