/*
 * Builds the statistics view model from services taken from the application's service provider,
 * most of them optional, and makes it the data context. On Loaded it attaches the view model,
 * subscribes to language changes, applies the saved view mode and then loads all data; Unloaded
 * detaches it and unsubscribes again. Later view-mode changes are written back to preferences, and
 * closing the player panel clears the selection and returns focus to the ranking grid.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Presentation.Services;
using GarriRo.Presentation.ViewModels;
using Serilog;

namespace GarriRo.Presentation.Views;

/// <summary>Estadisticas: ranking de la temporada + historial de torneos.</summary>
public partial class StatisticsView : UserControl
{
    private readonly StatisticsViewModel _vm;
    private readonly ILocalizationService _loc;
    private readonly IPresentationPreferences? _preferences;
    /// <summary>
    /// True only while the stored view mode is being applied, so Vm_PropertyChanged does not write
    /// that same value straight back to preferences.
    /// </summary>
    private bool _loadingPresentationMode;

    public StatisticsView()
    {
        InitializeComponent();
        var sp = App.ServiceProvider;
        // Resolved outside the try so the catch below can still show a localized error if building
        // the view model fails.
        _loc = sp.GetRequiredService<ILocalizationService>();
        try
        {
            var stats = sp.GetRequiredService<IStatisticsService>();
            _preferences = sp.GetService<IPresentationPreferences>();
            var names = sp.GetService<PlayerNameCache>();
            _vm = new StatisticsViewModel(
                stats,
                sp.GetService<ISeasonStandingsService>(),
                CreateLiveSources(sp),
                names is null ? null : ct => names.GetNamesAsync(ct));
            DataContext = _vm;
            _vm.PropertyChanged += Vm_PropertyChanged;
            Loaded += async (_, _) =>
            {
                _vm.Attach();
                // Se vuelve a suscribir al cambio de idioma sin duplicar el manejador.
                LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
                LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
                // The view mode is read before the data loads, and each step has its own try so a
                // preferences failure still lets the data load.
                try { await LoadPresentationModeAsync(); }
                catch (Exception ex) { Log.Warning(ex, "Statistics presentation mode not read"); }
                try { await _vm.LoadAllAsync(); }
                catch (Exception ex) { Log.Warning(ex, "Statistics data not loaded"); }
            };
            Unloaded += (_, _) =>
            {
                _vm.Detach();
                LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
            };
        }
        catch (Exception ex)
        {
            System.Windows.MessageBox.Show(_loc.T("stats.err.init", ex.Message), "GarriRo");
        }
    }

    /// <summary>
    /// Returns null unless all five core services are registered; the last three arguments stay
    /// optional and may be null.
    /// </summary>
    private static StatisticsLiveSources? CreateLiveSources(IServiceProvider sp)
    {
        var context = sp.GetService<ActiveTournamentContext>();
        var tournaments = sp.GetService<ITournamentService>();
        var tables = sp.GetService<ITableService>();
        var eliminations = sp.GetService<IEliminationRepository>();
        var clock = sp.GetService<IClockService>();
        if (context is null || tournaments is null || tables is null || eliminations is null || clock is null)
        {
            return null;
        }

        return new StatisticsLiveSources(
            context,
            tournaments,
            tables,
            eliminations,
            clock,
            sp.GetService<IPlayerStateNotifier>(),
            sp.GetService<ITournamentRosterReader>(),
            sp.GetService<ITournamentResultsService>());
    }

    private async System.Threading.Tasks.Task LoadPresentationModeAsync()
    {
        if (_preferences is null)
        {
            return;
        }

        // Reset in finally so a failed read does not leave later user changes unsaved.
        _loadingPresentationMode = true;
        try
        {
            _vm.ViewMode = await _preferences.GetStatisticsModeAsync();
        }
        finally
        {
            _loadingPresentationMode = false;
        }
    }

    /// <summary>
    /// Only ViewMode changes made outside LoadPresentationModeAsync are saved; failures are logged
    /// because this async void handler has no caller to report to.
    /// </summary>
    private async void Vm_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName != nameof(StatisticsViewModel.ViewMode) || _loadingPresentationMode || _preferences is null)
        {
            return;
        }

        try
        {
            await _preferences.SetStatisticsModeAsync(_vm.ViewMode);
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Statistics presentation mode not saved");
        }
    }

    // Al cambiar el idioma esta pestaña no se recrea: se refrescan los textos y se recarga el historial.
    private void LocalizationProxy_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // "Item[]" is the property name that indexer bindings listen to, so either name means the
        // texts changed.
        if (e.PropertyName is "Item[]" or "Language")
        {
            // Queued on the dispatcher so the refresh and the history reload run on the UI thread
            // after the current notification finishes.
            Dispatcher.BeginInvoke(new Action(async () =>
            {
                _vm.RefreshLocalizedTexts();
                try { await _vm.LoadTournamentsAsync(); }
                catch (Exception ex) { Log.Warning(ex, "Statistics history not reloaded after a language change"); }
            }));
        }
    }

    private void ClosePlayer_Click(object sender, RoutedEventArgs e) => ClosePlayerPanel();

    private void PlayerPanel_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
        if (e.Key != System.Windows.Input.Key.Escape)
        {
            return;
        }

        // Marked handled so Escape closes only the panel and does not bubble further up.
        e.Handled = true;
        ClosePlayerPanel();
    }

    private void ClosePlayerPanel()
    {
        _vm.ClearSelection();
        RankingGrid.Focus();
    }
}
