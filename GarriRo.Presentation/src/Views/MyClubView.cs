using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Presentation.ViewModels;

namespace GarriRo.Presentation.Views;

/// <summary>
/// Vue WPF affichant les sections d'un club.
/// Code-behind minimal : DataContext créé au chargement + appel LoadAllAsync.
/// </summary>
public partial class MyClubView : UserControl
{
    private MyClubViewModel? _vm;

    public MyClubView()
    {
        InitializeComponent();

        // Use async void pattern to handle initialization asynchronously
        // without crashing the application if it fails
        Loaded += OnLoaded;
    }

    /// <summary>
    /// As an async void handler, any exception that escapes would go to the dispatcher, so
    /// everything is wrapped in try/catch.
    /// </summary>
    private async void OnLoaded(object sender, RoutedEventArgs e)
    {
        try
        {
            // Resolve services from App.ServiceProvider
            var serviceProvider = App.ServiceProvider;
            // This check throws so the catch below can show a message instead of failing silently.
            if (serviceProvider is null)
            {
                throw new InvalidOperationException("ServiceProvider not initialized.");
            }

            var client = serviceProvider.GetRequiredService<IGarriRoApiClient>();
            var apiAuthState = serviceProvider.GetRequiredService<IApiAuthState>();
            
            // A new view model is built on every Loaded event. Re-attaching the view replaces it
            // and loads everything again.
            _vm = new MyClubViewModel(client, apiAuthState);
            DataContext = _vm;
            await _vm.LoadAllAsync();
        }
        catch (Exception ex)
        {
            // Show a user-friendly error message instead of crashing
            System.Windows.MessageBox.Show(
                $"Erreur d'initialisation de la vue Mon club :\n{ex.Message}",
                "Mon club",
                MessageBoxButton.OK,
                MessageBoxImage.Error);
        }
    }
}
