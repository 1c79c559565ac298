namespace Calvalin.Mbm.Modem.Windows
{
    /// <summary>
    /// The settings dialog; Info holds the settings control.
    /// </summary>
    public partial class DialogWindow : WindowBase
    {
        public DialogWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the control the window shows.
        /// </summary>
        public System.Windows.Controls.UserControl Info
        {
            get { return (System.Windows.Controls.UserControl)infoHost.Content; }
            set { infoHost.Content = value; }
        }
    }
}
