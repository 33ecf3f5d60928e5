/*
 * Collects three export choices as the shown texts of the selected combo items and exposes them
 * once the user confirms. The option labels are filled from localization keys when the dialog
 * loads and again whenever the shared proxy reports a language or indexer change. The subscription
 * is removed on unload. Callers should read the properties only after ShowDialog returns true.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Services;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

/// <summary>
/// Boîte de dialogue pour configurer l'export: Format, Destination, Période
/// </summary>
public partial class ExportOptionsDialog : Window
{
    private readonly ILocalizationService _loc;
    /// <summary>
    /// These defaults stay in place until Export_Click overwrites them, so a cancelled dialog still
    /// reports them.
    /// </summary>
    public string Format { get; private set; } = "PDF";
    public string Destination { get; private set; } = "Disque local";
    public string Period { get; private set; } = "Tournoi en cours";

    public ExportOptionsDialog()
    {
        InitializeComponent();
        GarriRo.Presentation.Services.DarkTitleBar.Apply(this);
        _loc = App.ServiceProvider.GetRequiredService<ILocalizationService>();
        Loaded += (_, _) => ApplyLocalization();
        Unloaded += (_, _) => LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
        LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
    }

    private void LocalizationProxy_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "Item[]" || e.PropertyName == "Language")
        {
            // Queued on the dialog's dispatcher so the labels are set on the UI thread, whichever
            // thread raised the event.
            Dispatcher.BeginInvoke(new Action(ApplyLocalization));
        }
    }

    private void ApplyLocalization()
    {
        DestLocal.Content = _loc.T("export.options.dest.local");
        DestDrive.Content = _loc.T("export.options.dest.drive");
        DestEmail.Content = _loc.T("export.options.dest.email");
        PeriodCurrent.Content = _loc.T("export.options.period.current");
        PeriodSeason.Content = _loc.T("export.options.period.season");
        PeriodRolling12.Content = _loc.T("export.options.period.rolling12");
        PeriodAllTime.Content = _loc.T("export.options.period.allTime");
    }

    private void Cancel_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = false;
        Close();
    }

    private void Export_Click(object sender, RoutedEventArgs e)
    {
        // Each value is the selected item's shown text. With no selection, PDF is used, or the
        // same localized texts ApplyLocalization puts into the local-disk and current-tournament
        // items.
        Format = (FormatCombo.SelectedItem as ComboBoxItem)?.Content?.ToString() ?? "PDF";
        Destination = (DestinationCombo.SelectedItem as ComboBoxItem)?.Content?.ToString() ?? _loc.T("export.options.dest.local");
        Period = (PeriodCombo.SelectedItem as ComboBoxItem)?.Content?.ToString() ?? _loc.T("export.options.period.current");
        DialogResult = true;
        Close();
    }
}
