using GarriRo.Domain.Entities;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Pure data bundle consumed by the coach pipeline.
/// </summary>
public sealed record CoachAnalysisInput(
    int StartingStack,
    int ExpectedPlayers,
    IReadOnlyList<BlindLevel> Levels,
    int LateRegUntilLevel,
    int PlayersPerTable);
