using System.Windows.Controls;


namespace Calvalin.Mbm.Debug.UserControls
{
    /// <summary>
    /// Interaction logic for ConfigurationControl.xaml
    /// </summary>
    public partial class ConfigurationControl
    {
        public ConfigurationControl()
        {
            // Loads the markup from ConfigurationControl.xaml; named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
