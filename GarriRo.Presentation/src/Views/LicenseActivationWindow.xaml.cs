using System.Windows;
using System.Windows.Threading;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;

namespace GarriRo.Presentation.Views;

/// <summary>
/// Fenêtre bloquante de démarrage tant que la licence n'est pas activée.
/// Affiche le contrôle d'activation ; polle l'état de la licence et n'active
/// "Continuer" que lorsque la licence est valide.
/// "Quitter" → DialogResult=false.
/// </summary>
public partial class LicenseActivationWindow : Window
{
    private readonly ILicenseService _license;
    private readonly DispatcherTimer _pollTimer;

    public LicenseActivationWindow()
    {
        InitializeComponent();

        // Résolution manuelle du service de licence depuis le conteneur
        _license = App.ServiceProvider.GetRequiredService<ILicenseService>();
        _pollTimer = new DispatcherTimer
        {
            Interval = TimeSpan.FromMilliseconds(500)
        };
        // Polls every 500 ms so Continue becomes enabled shortly after the licence becomes valid,
        // with no event needed from the service.
        _pollTimer.Tick += (_, _) => UpdateContinueButton();

        _pollTimer.Start();
        Closing += (_, _) => _pollTimer.Stop();
        // Called immediately so the button state is right before the first tick.
        UpdateContinueButton();
    }

        private void UpdateContinueButton()
        {
            ContinueButton.IsEnabled = _license.IsLicenseValid();
        }

    private void Continue_Click(object sender, RoutedEventArgs e)
    {
        // DialogResult is set before Close so the caller of ShowDialog receives true.
        DialogResult = true;
        Close();
    }

    private void Quit_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = false;
        Close();
    }
}
