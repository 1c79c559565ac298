namespace Calvalin.Mbm.Modem.UserControls
{
    /// <summary>
    /// Interaction logic for AboutControl.xaml
    /// </summary>
    public partial class AboutControl : System.Windows.Controls.UserControl
    {
        public AboutControl()
        {
            // Loads the XAML markup; named elements exist only after this call.
            InitializeComponent();
        }
    }
}
