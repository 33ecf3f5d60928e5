/*
 * Applies one elimination in a tournament; the eliminator id is optional.
 */
namespace GarriRo.Application.Interfaces;

public interface IEliminationOrchestrator
{
    Task<EliminationApplyResult> ApplyAsync(int tournamentId, int eliminatedPlayerId, int? eliminatorPlayerId, CancellationToken ct = default);
}
