namespace GarriRo.Application.Interfaces;

/// <summary>
/// Pure-data aggregate of everything the coach can derive for a given
/// <see cref="CoachAnalysisInput"/>.
/// </summary>
public sealed record TournamentCoachInsights(
    BlindStructureKind Kind,
    TimeSpan EstimatedDurationMin,
    TimeSpan EstimatedDurationTypical,
    TimeSpan EstimatedDurationMax,
    PayoutSuggestion Payout,
    IReadOnlyList<StackEvolutionPoint> StackEvolution,
    IReadOnlyList<CoachAlert> Alerts,
    IReadOnlyList<CoachInsight> Insights);
