/*
 * Code-behind for a GPS status user control; construction only runs InitializeComponent to create
 * the elements declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Calvalin.Mbm.Positioning.UserControls
{
    /// <summary>
    /// Interaction logic for GpsStatusControl.xaml
    /// </summary>
    public partial class GpsStatusUserControl : UserControl
    {
        public GpsStatusUserControl()
        {
            InitializeComponent();
        }
    }
}
