/*
 * A user control with no code-behind logic; its content comes from markup.
 */
namespace Calvalin.Mbm.Messaging.UserControls
{
    public partial class SmsHeaderUserControl : System.Windows.Controls.UserControl
    {
        public SmsHeaderUserControl()
        {
            InitializeComponent();
        }
    }
}
