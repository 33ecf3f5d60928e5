/*
 * Code-behind that only loads the banner's XAML-defined visual tree.
 */
using System.Windows.Controls;

namespace GarriRo.Presentation.Controls;

public partial class LicenseBannerControl : UserControl
{
    public LicenseBannerControl()
    {
        InitializeComponent();
    }
}
