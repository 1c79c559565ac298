using System.Windows;
using System.Windows.Controls;
using MbmFramework;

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
