/*
 * Code-behind for a GPS settings user control; the constructor just calls InitializeComponent to
 * build its markup layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Calvalin.Mbm.Positioning.UserControls
{
    /// <summary>
    /// Interaction logic for GpsSettingsUserControl.xaml
    /// </summary>
    public partial class GpsSettingsUserControl : UserControl
    {
        public GpsSettingsUserControl()
        {
            InitializeComponent();
        }
    }
}
