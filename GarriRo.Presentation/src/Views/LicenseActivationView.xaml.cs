using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Presentation.ViewModels;

namespace GarriRo.Presentation.Views;

/// <summary>
/// Contrôle réutilisable d'activation de licence (QR + code + validation).
/// Embarqué dans LicenseActivationWindow au démarrage.
/// </summary>
public partial class LicenseActivationView : UserControl
{
    public LicenseActivationView()
    {
        InitializeComponent();

        // Without a service provider the view is built with no DataContext.
        if (App.ServiceProvider != null)
        {
            DataContext = App.ServiceProvider.GetRequiredService<LicenseActivationViewModel>();
        }
    }
}
