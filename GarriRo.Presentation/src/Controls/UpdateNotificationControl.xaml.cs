/*
 * Shows an update banner once the control has loaded and the update service reports a version.
 * Apply gives the service a check for a running, unpaused tournament clock, then downloads and
 * applies the update. The message then says whether the update is ready or postponed. When no
 * update service is registered, nothing happens.
 */
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using System.Windows;
using System.Windows.Controls;

namespace GarriRo.Presentation.Controls;

/// <summary>
/// Composant de vérification et installation des mises à jour.
/// Affichage visuel discret du statut de la mise à jour dans le système.
/// </summary>
public partial class UpdateNotificationControl : UserControl
{
    private readonly IUpdateService? _updates;
    /// <summary>
    /// Stays null until CheckAsync finds an update, and is then used in the "ready" message.
    /// </summary>
    private string? _version;

    public UpdateNotificationControl()
    {
        InitializeComponent();
        _updates = App.ServiceProvider?.GetService<IUpdateService>();
        Loaded += async (_, _) => await CheckAsync();
    }

    public async Task CheckAsync()
    {
        if (_updates is null) return;
        var info = await _updates.CheckAsync();
        if (info.IsAvailable)
        {
            _version = info.AvailableVersion;
            MessageText.Text = $"Mise à jour {info.AvailableVersion} disponible";
            Visibility = Visibility.Visible;
        }
    }

    private async void Apply_Click(object sender, RoutedEventArgs e)
    {
        if (_updates is null) return;
        var clock = App.ServiceProvider?.GetService<GarriRo.Application.Interfaces.IClockService>();
        // With no clock service this returns false, so the tournament counts as not running.
        _updates.IsTournamentRunning = () => clock?.IsRunning == true && clock.IsPaused == false;
        var installed = await _updates.DownloadAndApplyAsync();
        MessageText.Text = installed
            ? $"Mise à jour {_version} prête au prochain redémarrage."
            : "Mise à jour reportée — tournoi en cours.";
    }

    private void Dismiss_Click(object sender, RoutedEventArgs e)
    {
        Visibility = Visibility.Collapsed;
    }
}
