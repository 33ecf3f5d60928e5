using System.Windows;

namespace GarriRo.Presentation;

/// <summary>
/// The program's start: builds the services and opens the main window.
/// </summary>
public partial class App : Application
{
    /// <summary>The composition root that views resolve their services from.</summary>
    public static IServiceProvider? ServiceProvider { get; private set; }
}
