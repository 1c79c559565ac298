using System.Windows;

namespace Calvalin.Mbm.Debug.Windows
{
    /// <summary>
    /// Interaction logic for ConfigurationWindow.xaml
    /// </summary>
    public partial class ConfigurationWindow : Window
    {
        public ConfigurationWindow()
        {
            // Loads the markup from ConfigurationWindow.xaml; named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
