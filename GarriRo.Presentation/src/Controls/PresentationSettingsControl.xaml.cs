/*
 * Lets the user choose a table view mode and a statistics view mode, shows a matching preview, and
 * saves each change right away through the optional preferences service. LoadAsync fills both
 * combos from the enum values and reads the stored modes. It then selects them while _loading is
 * set, so the handlers update the previews but skip saving. Every save, including reset, goes
 * through SaveAsync, which writes the outcome to the status text.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Services;
using GarriRo.Presentation.Services;
using Serilog;

namespace GarriRo.Presentation.Controls;

/// <summary>
/// Personalizzazione dell'aspetto delle tabelle e delle statistiche (diverse "modalità"
/// di visualizzazione). Salva subito al cambio.
/// </summary>
public partial class PresentationSettingsControl : UserControl
{
    /// <summary>
    /// Resolved once, when the control is constructed. If no provider or service is available it
    /// stays null: defaults are shown and nothing is saved.
    /// </summary>
    private readonly IPresentationPreferences? _preferences = App.ServiceProvider?.GetService<IPresentationPreferences>();
    /// <summary>
    /// True only while LoadAsync sets selections in code. This stops the SelectionChanged events it
    /// triggers from writing back the values just read.
    /// </summary>
    private bool _loading;

    public PresentationSettingsControl()
    {
        InitializeComponent();
        // Runs on every Loaded event, so each load rebuilds the combo items and re-reads the
        // stored modes.
        Loaded += async (_, _) => await LoadAsync();
    }

    private static string T(string key) => LocalizationProxy.Instance[key];

    private async Task LoadAsync()
    {
        _loading = true;
        try
        {
            TablesModeCombo.ItemsSource = Enum.GetValues<TableViewMode>()
                .Select(m => new ComboBoxItem { Content = T(TableModeKey(m)), Tag = m }).ToList();
            StatsModeCombo.ItemsSource = Enum.GetValues<StatisticsViewMode>()
                .Select(m => new ComboBoxItem { Content = T(StatsModeKey(m)), Tag = m }).ToList();

            var tableMode = _preferences is not null ? await _preferences.GetTableModeAsync() : TableViewMode.GraphicalClassic;
            var statsMode = _preferences is not null ? await _preferences.GetStatisticsModeAsync() : StatisticsViewMode.Standard;

            Select(TablesModeCombo, tableMode);
            Select(StatsModeCombo, statsMode);
            ShowTablePreview(tableMode);
            ShowStatsPreview(statsMode);
        }
        finally
        {
            // Reset in finally so that a failing read does not leave saving switched off for later
            // user changes.
            _loading = false;
        }
    }

    private static void Select(ComboBox combo, object mode)
        => combo.SelectedItem = combo.Items.Cast<ComboBoxItem>().FirstOrDefault(i => Equals(i.Tag, mode));

    private async void TablesModeCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (TablesModeCombo.SelectedItem is not ComboBoxItem { Tag: TableViewMode mode }) return;
        ShowTablePreview(mode);
        if (_loading || _preferences is null) return;
        await SaveAsync(() => _preferences.SetTableModeAsync(mode));
    }

    private async void StatsModeCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (StatsModeCombo.SelectedItem is not ComboBoxItem { Tag: StatisticsViewMode mode }) return;
        ShowStatsPreview(mode);
        if (_loading || _preferences is null) return;
        await SaveAsync(() => _preferences.SetStatisticsModeAsync(mode));
    }

    private async void Reset_Click(object sender, RoutedEventArgs e)
    {
        if (_preferences is null) return;
        await SaveAsync(() => _preferences.ResetAsync(), successKey: "presentation.resetDone");
        // Reloads so the combos and previews show the values read after the reset. Replacing
        // ItemsSource first clears the selection, which the handlers ignore, and the reselection
        // happens under _loading, so nothing is saved twice.
        await LoadAsync();
    }

    private async Task SaveAsync(Func<Task> save, string successKey = "presentation.saved")
    {
        // Any exception from the save is logged as a warning and shown as a localized failure
        // message. It does not escape the async void handlers.
        try { await save(); StatusText.Text = T(successKey); }
        catch (Exception ex) { Log.Warning(ex, "Presentation preference not saved"); StatusText.Text = T("presentation.saveFailed"); }
    }

    private void ShowTablePreview(TableViewMode mode)
    {
        PreviewClassic.Visibility = Vis(mode == TableViewMode.GraphicalClassic);
        PreviewCompact.Visibility = Vis(mode == TableViewMode.GraphicalCompact);
        PreviewList.Visibility = Vis(mode == TableViewMode.DetailedList);
        PreviewHybrid.Visibility = Vis(mode == TableViewMode.Hybrid);
    }

    private void ShowStatsPreview(StatisticsViewMode mode)
    {
        // Simple shows neither preview, Standard shows only the charts, and Advanced shows charts
        // and tables.
        PreviewStatsCharts.Visibility = Vis(mode != StatisticsViewMode.Simple);
        PreviewStatsTables.Visibility = Vis(mode == StatisticsViewMode.Advanced);
    }

    private static Visibility Vis(bool visible) => visible ? Visibility.Visible : Visibility.Collapsed;

    /// <summary>
    /// Any value not listed, including GraphicalClassic, maps to the classic key. StatsModeKey does
    /// the same with standard.
    /// </summary>
    internal static string TableModeKey(TableViewMode mode) => mode switch
    {
        TableViewMode.GraphicalCompact => "tables.mode.compact",
        TableViewMode.DetailedList => "tables.mode.list",
        TableViewMode.Hybrid => "tables.mode.hybrid",
        _ => "tables.mode.classic",
    };

    internal static string StatsModeKey(StatisticsViewMode mode) => mode switch
    {
        StatisticsViewMode.Simple => "stats.mode.simple",
        StatisticsViewMode.Advanced => "stats.mode.advanced",
        _ => "stats.mode.standard",
    };
}
