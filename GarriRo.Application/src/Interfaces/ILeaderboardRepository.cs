using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// CRUD sobre snapshots de clasificación y configuración de fórmula.
/// </summary>
public interface ILeaderboardRepository
{
    /// <summary>
    /// Devuelve las entradas de un período.
    /// </summary>
    Task<List<LeaderboardEntry>> GetByPeriodAsync(LeaderboardPeriod period, CancellationToken ct = default);

    /// <summary>
    /// Reemplaza el conjunto de filas de un período.
    /// </summary>
    Task ReplacePeriodAsync(LeaderboardPeriod period, IEnumerable<LeaderboardEntry> entries, CancellationToken ct = default);

    /// <summary>
    /// Devuelve la fórmula activa.
    /// </summary>
    Task<LeaderboardFormula> GetActiveFormulaAsync(CancellationToken ct = default);

    /// <summary>
    /// Persiste la fórmula activa.
    /// </summary>
    Task SaveFormulaAsync(LeaderboardFormula formula, CancellationToken ct = default);
}
