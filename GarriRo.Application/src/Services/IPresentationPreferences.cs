/*
 * Table and statistics view-mode preferences, each read and written through its own async getter
 * and setter, with a separate ResetAsync. The two enums below list the choices.
 */
namespace GarriRo.Application.Services;

/// <summary>Préférences de présentation (mode des tables, mode des statistiques).</summary>
public interface IPresentationPreferences
{
    Task<TableViewMode> GetTableModeAsync(CancellationToken ct = default);
    Task SetTableModeAsync(TableViewMode mode, CancellationToken ct = default);
    Task<StatisticsViewMode> GetStatisticsModeAsync(CancellationToken ct = default);
    Task SetStatisticsModeAsync(StatisticsViewMode mode, CancellationToken ct = default);
    Task ResetAsync(CancellationToken ct = default);
}

/// <summary>
/// GraphicalClassic is the zero value, so it is default(TableViewMode).
/// </summary>
public enum TableViewMode
{
    GraphicalClassic,
    GraphicalCompact,
    DetailedList,
    Hybrid,
}

/// <summary>
/// Simple is the zero value, so it is default(StatisticsViewMode).
/// </summary>
public enum StatisticsViewMode
{
    Simple,

    Standard,

    Advanced,
}
