using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using GarriRo.Domain.Entities;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Gestión de torneos multi-tanda: un <see cref="Tournament"/> padre y sus
/// tandas hijas, sus supervivientes y la creación del día 2.
/// </summary>
public interface IMultiFlightService
{
    /// <summary>
    /// Crea el padre y sus tandas iniciales.
    /// </summary>
    Task<Tournament> CreateParentAsync(MultiFlightParentRequest request, CancellationToken ct = default);

    /// <summary>
    /// Añade una tanda a un padre existente.
    /// </summary>
    Task<Tournament> AddFlightAsync(int parentTournamentId, string flightLabel, CancellationToken ct = default);

    /// <summary>
    /// Tandas de un padre.
    /// </summary>
    Task<IReadOnlyList<Tournament>> GetFlightsAsync(int parentTournamentId, CancellationToken ct = default);

    /// <summary>
    /// Supervivientes de una tanda hija.
    /// </summary>
    Task<IReadOnlyList<FlightSurvivor>> GetSurvivorsAsync(int flightTournamentId, CancellationToken ct = default);

    /// <summary>
    /// Crea el torneo del día siguiente con los supervivientes.
    /// </summary>
    Task<Day2CreationResult> CreateDay2Async(Day2CreationRequest request, CancellationToken ct = default);
}
