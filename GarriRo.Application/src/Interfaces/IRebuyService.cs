/*
 * Eligibility check and the rebuy itself are separate calls, both keyed by tournament and player
 * id.
 */
namespace GarriRo.Application.Interfaces;

public interface IRebuyService
{
    Task<RebuyEligibility> CheckEligibilityAsync(int tournamentId, int playerId, CancellationToken ct = default);
    Task<RebuyResult> RebuyAsync(int tournamentId, int playerId, CancellationToken ct = default);
}
