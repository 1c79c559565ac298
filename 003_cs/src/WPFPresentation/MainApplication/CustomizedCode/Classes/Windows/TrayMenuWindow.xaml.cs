using System.Windows;
using System.Windows.Controls;
using MbmFramework.Data;
using Calvalin.Mbm.Customization;
using Calvalin.Mbn.CustomerSpecificFeature;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Protocols;

namespace Calvalin.Mbm.Customization.Windows
{
    /// <summary>
    /// Defines the <see cref="TrayMenuWindow"/> class.
    /// </summary>
    public partial class TrayMenuWindow
    {
        public TrayMenuWindow()
        {
            InitializeComponent();
        }
    }
}
