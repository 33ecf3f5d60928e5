using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using GarriRo.Domain.Entities;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Lookup de stats de un jugador desde una fuente externa.
/// <see cref="SearchByNameAsync"/> busca candidatos por nombre;
/// <see cref="FetchPlayerStatsAsync"/> obtiene las stats de un perfil o null si no hay datos.
/// </summary>
public interface IPlayerStatsLookup
{
    /// <summary>
    /// Returns candidates matching the name; may be empty.
    /// </summary>
    Task<IReadOnlyList<PlayerStatsCandidate>> SearchByNameAsync(
        string firstName,
        string lastName,
        CancellationToken ct = default);

    /// <summary>
    /// Takes a profile URL from a candidate; returns null when there is no data.
    /// </summary>
    Task<PlayerExternalStats?> FetchPlayerStatsAsync(
        string playerProfileUrl,
        CancellationToken ct = default);
}
