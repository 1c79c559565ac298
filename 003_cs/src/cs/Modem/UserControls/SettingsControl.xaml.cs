namespace Calvalin.Mbm.Modem.UserControls
{
    /// <summary>
    /// The settings of the settings dialog.
    /// </summary>
    public partial class SettingsControl : System.Windows.Controls.UserControl
    {
        public SettingsControl()
        {
            InitializeComponent();
        }
    }
}
