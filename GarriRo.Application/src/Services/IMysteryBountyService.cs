using GarriRo.Domain.Entities;

namespace GarriRo.Application.Services;

/// <summary>
/// Manages a tournament's mystery bounty list. It can read the list, generate one or save given
/// decimal amounts, and each of these returns the resulting list. A draw takes the whole Tournament
/// rather than an id and may return null.
/// </summary>
public interface IMysteryBountyService
{
    Task<MysteryBountyList> GetListAsync(int tournamentId, CancellationToken ct = default);

    Task<MysteryBountyList> GenerateAsync(int tournamentId, CancellationToken ct = default);

    Task<MysteryBountyList> SaveListAsync(int tournamentId, IReadOnlyList<decimal> amounts, CancellationToken ct = default);

    Task<MysteryBountyDraw?> DrawForEliminationAsync(Tournament tournament,
        int eliminatedPlayerId, int? eliminatorPlayerId, CancellationToken ct = default);
}
