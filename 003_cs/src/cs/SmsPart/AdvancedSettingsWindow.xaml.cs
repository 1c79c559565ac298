/*
 * A window built from markup that, as a WindowBase, is moved back inside the virtual screen
 * whenever it becomes visible.
 */
using Calvalin.Mbm.Modem.Windows;
namespace Calvalin.Mbm.Messaging.Windows
{
    /// <summary>
    /// Interaction logic for AdvancedSettingsWindow.xaml
    /// </summary>
    public partial class AdvancedSettingsWindow : WindowBase
    {
        public AdvancedSettingsWindow()
        {
            InitializeComponent();
        }
    }
}
