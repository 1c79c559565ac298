namespace Calvalin.Mbm.Modem.UserControls
{
    /// <summary>
    /// The information view of the main window (module states without PIN entry or connect).
    /// </summary>
    public partial class InfoControl : System.Windows.Controls.UserControl
    {
        public InfoControl()
        {
            InitializeComponent();
        }
    }
}
