using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Draws gifts on elimination; the result can be null, so callers must handle a draw that yields
/// nothing.
/// </summary>
public interface ISpaceKOService
{
    /// <summary>
    /// Draws a gift weighted by rarity for the eliminated player.
    /// Returns null if no gift could be drawn.
    /// </summary>
    Task<SpaceKOAssignment?> DrawGiftForEliminationAsync(int tournamentId, int eliminationId, int playerId,
        CancellationToken ct = default);

    /// <summary>
    /// Rarity weights used when the caller gives none.
    /// </summary>
    SpaceKORarityWeights DefaultWeights { get; }
}
