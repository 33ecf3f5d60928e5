using System.Windows;

namespace GarriRo.Presentation.Views;

/// <summary>Gallery of the visual styles — UI review only, no logic.</summary>
public partial class StyleGalleryWindow : Window
{
    /// <summary>
    /// This window has no code-behind logic, and its content comes entirely from the XAML.
    /// </summary>
    public StyleGalleryWindow()
    {
        InitializeComponent();
    }
}
