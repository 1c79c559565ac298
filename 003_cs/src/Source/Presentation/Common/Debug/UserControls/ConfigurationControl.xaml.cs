using System.Windows.Controls;

using Calvalin.Mbm.Debug.Configurator;
using Calvalin.Mbm.Plugin;
using Calvalin.Mbm.Positioning.Transport.Configurator;
using Calvalin.Mbm.Transport;
using Calvalin.Mbm.Transport.Configurator;

namespace Calvalin.Mbm.Debug.UserControls
{
    /// <summary>
    /// Interaction logic for ConfigurationControl.xaml
    /// </summary>
    public partial class ConfigurationControl
    {
        public ConfigurationControl()
        {
            InitializeComponent();
        }
    }
}
