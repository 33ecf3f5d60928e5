/*
 * Immutable records for coach output: per-level stack evolution points, severity-coded alerts with
 * a code, and titled insights.
 */
namespace GarriRo.Application.Interfaces;

public sealed record StackEvolutionPoint(int LevelNumber, int BigBlind, double StartingStackInBB, StackPhase Phase);

public sealed record CoachAlert(AlertSeverity Severity, string Code, string Message);

public sealed record CoachInsight(string Title, string Detail);
