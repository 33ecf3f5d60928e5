/*
 * A user control that shows one tournament's payment sheet through a PaymentViewModel built around
 * the payment service. When the control loads, it translates the grid's column headers first and
 * then loads that tournament's data. It listens to the localization proxy so the headers are
 * translated again when the language changes, and it stops listening when unloaded. The CSV export
 * shows the view model's export text in an info dialog.
 */
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Services;
using GarriRo.Presentation.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace GarriRo.Presentation.Views;

public partial class PaymentView : UserControl
{
    private readonly PaymentViewModel _vm;
    private readonly ILocalizationService _loc;

    /// <summary>Shows the payment sheet of the tournament that opened the view.</summary>
    public PaymentView(int tournamentId)
    {
        InitializeComponent();
        var sp = App.ServiceProvider;
        var svc = sp.GetRequiredService<GarriRo.Application.Interfaces.IPaymentService>();
        _loc = sp.GetRequiredService<ILocalizationService>();
        _vm = new PaymentViewModel(svc);
        DataContext = _vm;

        // Headers are translated before the awaited load, so the grid shows labels in the current
        // language while data is still arriving.
        Loaded += async (_, _) =>
        {
            ApplyLocalization();
            await _vm.LoadAsync(tournamentId);
        };
        // Detaches the handler added below, so the static proxy no longer holds this control once
        // it leaves the visual tree.
        Unloaded += (_, _) => GarriRo.Presentation.Services.LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;

        GarriRo.Presentation.Services.LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
    }

    private void LocalizationProxy_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // "Item[]" is the property name WPF uses to signal that indexer values changed. Either it
        // or a Language change means the translated strings may differ.
        if (e.PropertyName == "Item[]" || e.PropertyName == "Language")
        {
            // Queues the header update on this control's dispatcher rather than running it inside
            // the proxy's event.
            Dispatcher.BeginInvoke(ApplyLocalization);
        }
    }

    private void ApplyLocalization()
    {
        // DataGrid column headers are set here in code from the localization service, using one
        // key per column.
        ColRank.Header = _loc.T("payment.col.rank");
        ColPlayer.Header = _loc.T("payment.col.player");
        ColCash.Header = _loc.T("payment.col.cash");
        ColBounty.Header = _loc.T("payment.col.bounty");
        ColTotal.Header = _loc.T("payment.col.total");
    }

    /// <summary>
    /// Whatever ExportCsv returns is displayed as the message of an info dialog with a localized
    /// title.
    /// </summary>
    private void ExportCsv_Click(object sender, RoutedEventArgs e) =>
        GarriRoDialog.ShowInfo(_vm.ExportCsv(), _loc.T("payment.dlg.exportCsv.title")); 
}
