/*
 * Hosts the usage history markup; the constructor only loads its XAML through InitializeComponent.
 */
namespace Calvalin.Mbm.Modem.UserControls
{
    /// <summary>
    /// The usage history.
    /// </summary>
    public partial class UsageControl : System.Windows.Controls.UserControl
    {
        public UsageControl()
        {
            InitializeComponent();
        }
    }
}
