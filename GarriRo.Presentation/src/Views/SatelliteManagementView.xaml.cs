/*
 * A user control that lists satellites and their tickets through a SatelliteViewModel, built from
 * the satellite service and the tournament id and used as the data context. On load it localizes
 * the grid column headers and then loads the view model. It subscribes to the shared
 * LocalizationProxy instance so that headers are translated again when the language changes. Both
 * buttons delegate to the view model; ticket assignment first opens a modal dialog.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Presentation.ViewModels;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

public partial class SatelliteManagementView : UserControl
{
    private readonly SatelliteViewModel _vm;
    private readonly ILocalizationService _loc;

    /// <summary>
    /// Demo screen for satellites and their tickets, opened from a tournament, which becomes the
    /// satellite it creates; column headers follow the current language.
    /// </summary>
    public SatelliteManagementView(int tournamentId)
    {
        InitializeComponent();
        var svc = Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions.GetRequiredService<ISatelliteService>(App.ServiceProvider);
        _loc = Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions.GetRequiredService<ILocalizationService>(App.ServiceProvider);
        _vm = new SatelliteViewModel(svc, tournamentId);
        DataContext = _vm;
        Loaded += async (_, _) => { ApplyLocalization(); await _vm.LoadAsync(); };
        // The handler is removed on unload because the static proxy instance would otherwise keep
        // a reference to this control through its event.
        Unloaded += (_, _) => LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
        LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
    }

    private void LocalizationProxy_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // "Item[]" is the property name WPF bindings use for indexer changes; BeginInvoke queues
        // the update on this control's dispatcher, so it runs on the UI thread whichever thread
        // raised the event.
        if (e.PropertyName == "Item[]" || e.PropertyName == "Language")
            Dispatcher.BeginInvoke(ApplyLocalization);
    }

    /// <summary>
    /// Both grids share keys for their id and value columns, so those headers read the same in
    /// each.
    /// </summary>
    private void ApplyLocalization()
    {
        ColSatId.Header       = _loc.T("satellite.col.id");
        ColSatParent.Header   = _loc.T("satellite.col.parent");
        ColSatTickets.Header  = _loc.T("satellite.col.ticketCount");
        ColSatValue.Header    = _loc.T("satellite.col.value");
        ColTktId2.Header      = _loc.T("satellite.col.id");
        ColTktPlayer.Header   = _loc.T("satellite.col.player");
        ColTktValue2.Header   = _loc.T("satellite.col.value");
        ColTktStatus2.Header  = _loc.T("satellite.col.status");
        ColTktIssued2.Header  = _loc.T("satellite.col.issuedAt");
    }

    private async void CreateDemo_Click(object sender, RoutedEventArgs e)
        => await _vm.CreateDemoSatelliteAsync();

    /// <summary>Tickets go to the winners typed in <see cref="TicketAssignmentDialog"/>.</summary>
    private async void AssignTickets_Click(object sender, RoutedEventArgs e)
    {
        var dlg = new TicketAssignmentDialog { Owner = Window.GetWindow(this) };
        // Prefills the satellite id only when one is selected; otherwise the user types it in the
        // dialog.
        if (_vm.Selected is { } sat) dlg.SatelliteIdTextBox.Text = sat.Id.ToString();
        // ShowDialog blocks until the dialog closes, and tickets are reloaded afterwards whatever
        // the dialog's result.
        dlg.ShowDialog();
        await _vm.LoadTicketsAsync();
    }
}
