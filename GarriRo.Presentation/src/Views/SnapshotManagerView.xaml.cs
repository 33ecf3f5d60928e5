/*
 * Shows the snapshots of one tournament and lets the user reload them, make a manual snapshot and
 * open a restore dialog for the selected row. Services come from the application's service
 * provider, and a SnapshotViewModel made for this view is the DataContext that loads and creates
 * the snapshots. Grid headers are set in code and set again whenever the shared localization proxy
 * reports a change; the view subscribes when constructed and unsubscribes on Unloaded.
 */
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Presentation.ViewModels;

namespace GarriRo.Presentation.Views;

public partial class SnapshotManagerView : UserControl
{
    private readonly SnapshotViewModel _vm;
    private readonly ILocalizationService _loc;

    /// <summary>Lists and creates the snapshots of the tournament that opened the view.</summary>
    public SnapshotManagerView(int tournamentId)
    {
        InitializeComponent();
        var sp = App.ServiceProvider;
        var snapshotSvc = sp.GetRequiredService<ISnapshotService>();
        _loc = sp.GetRequiredService<ILocalizationService>();

        _vm = new SnapshotViewModel(snapshotSvc, tournamentId);
        DataContext = _vm;

        // Every Loaded translates the headers before fetching the list, so the grid never shows
        // untranslated headers beside the data.
        Loaded += async (_, _) =>
        {
            ApplyLocalization();
            await _vm.LoadAsync();
        };

        Unloaded += (_, _) =>
            GarriRo.Presentation.Services.LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;

        GarriRo.Presentation.Services.LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
    }

    private void LocalizationProxy_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // "Item[]" is the name raised when an indexer's values change. The update is queued on the
        // view's dispatcher so the headers are only touched on the UI thread.
        if (e.PropertyName == "Item[]" || e.PropertyName == "Language")
            Dispatcher.BeginInvoke(ApplyLocalization);
    }

    private void ApplyLocalization()
    {
        ColId.Header = _loc.T("snapshot.col.id");
        ColType.Header = _loc.T("snapshot.col.type");
        ColLevel.Header = _loc.T("snapshot.col.level");
        ColDate.Header = _loc.T("snapshot.col.date");
        ColHash.Header = _loc.T("snapshot.col.hash");
        ColIntegrity.Header = _loc.T("snapshot.col.integrity");
    }

    private async void Refresh_Click(object sender, System.Windows.RoutedEventArgs e)
        => await _vm.LoadAsync();

    private async void CreateManual_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        // The tournament's current data, serialized as the automatic snapshots are, at the level
        // its clock shows.
        var sp = App.ServiceProvider;
        var tournament = await sp.GetRequiredService<ITournamentService>().GetByIdAsync(_vm.TournamentId);
        if (tournament is null)
        {
            GarriRoDialog.ShowInfo(_loc.T("tournaments.msg.notFound"));
            return;
        }
        // The clock service is optional here; without it, or without a current level, the snapshot
        // is stored at level 0.
        var level = sp.GetService<IClockService>()?.GetState(_vm.TournamentId).CurrentLevel?.LevelNumber ?? 0;
        await _vm.CreateManualAsync(AutoSaveService.Serialize(tournament), level);
    }

    private async void Restore_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        if (SnapshotsGrid.SelectedItem is not SnapshotRow row)
        {
            GarriRoDialog.ShowInfo(_loc.T("snapshot.selectFirst"));
            return;
        }

        var dlg = new RestoreDialog(row.Id, row.Hash)
        { Owner = System.Windows.Window.GetWindow(this) };
        dlg.ShowDialog();

        // The list is reloaded however the dialog closed, since its result is not checked.
        await _vm.LoadAsync();
    }
}
