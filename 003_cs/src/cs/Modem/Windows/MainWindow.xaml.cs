namespace Calvalin.Mbm.Modem.Windows
{
    /// <summary>
    /// The Wireless Manager main window: shows the control of the module state (PIN entry, connect, information).
    /// </summary>
    public partial class MainWindow : WindowBase
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
