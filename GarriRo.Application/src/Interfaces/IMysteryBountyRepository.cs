using GarriRo.Domain.Entities;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Acceso a la cartera de Mystery Bounty de un torneo.
/// </summary>
public interface IMysteryBountyRepository
{
    /// <summary>
    /// All envelopes of the tournament, drawn or not.
    /// </summary>
    Task<List<MysteryBounty>> GetByTournamentAsync(int tournamentId, CancellationToken ct = default);

    /// <summary>
    /// Sustituye la cartera de envelopes del torneo por <paramref name="envelopes"/>.
    /// </summary>
    Task ReplaceAsync(int tournamentId, IReadOnlyList<MysteryBounty> envelopes, CancellationToken ct = default);

    /// <summary>
    /// Persists pending changes to loaded envelopes; edits are not stored until this call.
    /// </summary>
    Task SaveChangesAsync(CancellationToken ct = default);

    /// <summary>
    /// Devuelve todos los envelopes del torneo al mazo.
    /// </summary>
    Task ResetDrawsAsync(int tournamentId, CancellationToken ct = default);
}
