using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Servicio de clasificación. Calcula rankings sobre torneos finalizados aplicando una <see cref="LeaderboardFormula"/>.
/// </summary>
public interface ILeaderboardService
{
    /// <summary>
    /// Devuelve la clasificación del período indicado.
    /// </summary>
    Task<List<LeaderboardEntry>> GetByPeriodAsync(LeaderboardPeriod period, CancellationToken ct = default);

    /// <summary>
    /// Recalcula el ranking de un período concreto con la fórmula activa.
    /// </summary>
    Task RecomputeAsync(LeaderboardPeriod period, CancellationToken ct = default);

    /// <summary>
    /// Devuelve la fórmula activa (<see cref="LeaderboardFormula"/>).
    /// </summary>
    Task<LeaderboardFormula> GetActiveFormulaAsync(CancellationToken ct = default);

    /// <summary>
    /// Persiste cambios de la fórmula activa.
    /// </summary>
    Task SetActiveFormulaAsync(LeaderboardFormula formula, CancellationToken ct = default);
}
