/*
 * Hosts a user control with no code-behind logic; InitializeComponent builds all of it from
 * markup.
 */
namespace Calvalin.Mbm.Modem.UserControls
{
    /// <summary>
    /// Interaction logic for BasicSettingsControlControl.xaml
    /// </summary>
    public partial class BasicSettingsControlControl : System.Windows.Controls.UserControl
    {
        public BasicSettingsControlControl()
        {
            InitializeComponent();
        }
    }
}
