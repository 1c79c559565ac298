/*
 * Code-behind for a GPS position user control whose constructor only builds the layout defined in
 * its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Calvalin.Mbm.Positioning.UserControls
{
    /// <summary>
    /// Interaction logic for GPSUserControl.xaml
    /// </summary>
    public partial class GpsPositionUserControl : UserControl
    {
        public GpsPositionUserControl()
        {
            InitializeComponent();
        }
    }
}
