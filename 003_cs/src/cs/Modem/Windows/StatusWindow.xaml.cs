namespace Calvalin.Mbm.Modem.Windows
{
    /// <summary>
    /// The status popup of the tray icon.
    /// </summary>
    public partial class StatusWindow : WindowBase
    {
        public StatusWindow()
        {
            InitializeComponent();
        }
    }
}
