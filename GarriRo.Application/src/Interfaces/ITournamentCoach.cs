/*
 * Synchronously turns one CoachAnalysisInput into TournamentCoachInsights.
 */
namespace GarriRo.Application.Interfaces;

public interface ITournamentCoach
{
    TournamentCoachInsights Analyze(CoachAnalysisInput input);
}
