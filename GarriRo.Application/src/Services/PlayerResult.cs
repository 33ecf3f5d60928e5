using GarriRo.Domain.Entities;

namespace GarriRo.Application.Services;

/// <summary>
/// One player's result, built from their <see cref="TournamentPlayer"/> record and the elimination log.
/// </summary>
public sealed record PlayerResult(
    int PlayerId, string Name, int? Place, bool InPlay, int Entries,
    decimal Prize, decimal BountyCash, decimal OwnBounty, decimal HeadBounty, decimal Paid, int Points)
{
    /// <summary>
    /// Paid is not subtracted here, so Won counts gross winnings, and Net can be negative.
    /// </summary>
    public decimal Won => Prize + BountyCash + OwnBounty;
    public decimal Net => Won - Paid;
}
