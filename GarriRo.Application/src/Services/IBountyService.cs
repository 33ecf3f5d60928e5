namespace GarriRo.Application.Services;

/// <summary>
/// One bounty award call per elimination; the eliminator id may be null.
/// </summary>
public interface IBountyService
{
    Task<BountyAwardResult> AwardOnEliminationAsync(int tournamentId, int eliminatedPlayerId,
        int? eliminatorPlayerId, CancellationToken ct = default);
}
