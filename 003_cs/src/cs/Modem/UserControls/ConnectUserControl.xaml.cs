namespace Calvalin.Mbm.Modem.UserControls
{
    /// <summary>
    /// The connect view of the main window (module ready).
    /// </summary>
    public partial class ConnectUserControl : System.Windows.Controls.UserControl
    {
        public ConnectUserControl()
        {
            InitializeComponent();
        }
    }
}
