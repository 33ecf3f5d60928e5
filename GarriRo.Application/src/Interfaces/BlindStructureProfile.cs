/*
 * Records that summarise a blind structure: its kind, average level length and growth, level and
 * break counts, and each level's heat.
 */
namespace GarriRo.Application.Interfaces;

public sealed record BlindStructureProfile(
    BlindStructureKind Kind,
    double AverageDurationMinutes,
    double AverageGrowthRatio,
    int TotalLevels,
    int BreakCount,
    IReadOnlyList<BlindLevelHeat> LevelHeats
);

public sealed record BlindLevelHeat(
    int LevelNumber,
    double GrowthRatio,
    HeatIntensity Intensity
);
