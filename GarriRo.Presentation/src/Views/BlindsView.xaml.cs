/*
 * Code-behind for a view whose content comes entirely from its XAML.
 */
using System.Windows.Controls;

namespace GarriRo.Presentation.Views
{
    public partial class BlindsView : UserControl
    {
        public BlindsView()
        {
            InitializeComponent();
        }
    }
}
