/*
 * Persists the table and statistics view modes as enum names in the settings store under two fixed
 * keys. The getters read the raw string and let PresentationModeParser map absent or invalid
 * values to the default mode. ResetAsync deletes both keys, table first.
 */
using GarriRo.Application.Interfaces;
using System.Threading;
using System.Threading.Tasks;
namespace GarriRo.Application.Services;

public sealed class PresentationPreferences : IPresentationPreferences
{
    public const string TableModeKey = "ui.presentation.tables";
    public const string StatisticsModeKey = "ui.presentation.statistics";

    private readonly ISettingsService _settings;

    public PresentationPreferences(ISettingsService settings)
    {
        _settings = settings ?? throw new ArgumentNullException(nameof(settings));
    }

    public async Task<TableViewMode> GetTableModeAsync(CancellationToken ct = default)
        => PresentationModeParser.ParseTableMode(await ReadAsync(TableModeKey, ct).ConfigureAwait(false));

    /// <summary>
    /// Stores the enum name, the same form the parser accepts back.
    /// </summary>
    public Task SetTableModeAsync(TableViewMode mode, CancellationToken ct = default)
        => _settings.SetAsync(TableModeKey, mode.ToString(), false, ct);

    public async Task<StatisticsViewMode> GetStatisticsModeAsync(CancellationToken ct = default)
        => PresentationModeParser.ParseStatisticsMode(await ReadAsync(StatisticsModeKey, ct).ConfigureAwait(false));

    public Task SetStatisticsModeAsync(StatisticsViewMode mode, CancellationToken ct = default)
        => _settings.SetAsync(StatisticsModeKey, mode.ToString(), false, ct);

    public async Task ResetAsync(CancellationToken ct = default)
    {
        await _settings.DeleteAsync(TableModeKey, ct).ConfigureAwait(false);
        await _settings.DeleteAsync(StatisticsModeKey, ct).ConfigureAwait(false);
    }

    /// <summary>
    /// Cancellation still propagates, but any other read failure returns null, which the parser
    /// turns into the default mode, so a failing settings store never makes the getters throw.
    /// </summary>
    private async Task<string?> ReadAsync(string key, CancellationToken ct)
    {
        try
        {
            return await _settings.GetAsync(key, ct).ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch
        {
            return null;
        }
    }
}
