/*
 * Describes a club's tournament structure, including buy-in, seating, stacks, late registration,
 * rebuy limits and its blind levels.
 */
namespace GarriRo.Application.Contracts.GarriRoApi;

public sealed record ClubStructureSettings(
    string Description,
    string Format,
    string BuyInType,
    decimal BuyInAmount,
    decimal BuyInFees,
    int MaxPlayers,
    int PlayersPerTable,
    int StartingStack,
    bool LateRegEnabled,
    int LateRegUntilLevel,
    int MaxRebuys,
    int MaxReEntries,
    IReadOnlyList<ClubStructureBlindLevel> BlindLevels);

public sealed record ClubStructureBlindLevel(
    int LevelNumber,
    int SmallBlind,
    int BigBlind,
    int? Ante,
    int? BBAnte,
    int DurationMinutes,
    bool IsBreak);
