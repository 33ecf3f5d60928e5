/*
 * Code-behind that only loads the overlay's XAML-defined visual tree.
 */
using System.Windows.Controls;

namespace GarriRo.Presentation.Controls;

public partial class LicenseOverlayControl : UserControl
{
    public LicenseOverlayControl()
    {
        InitializeComponent();
    }
}
