namespace Calvalin.Mbm.Modem.Windows
{
    /// <summary>
    /// A dialog that shows the about information or the usage history (Info).
    /// </summary>
    public partial class AboutWindow : WindowBase
    {
        public AboutWindow()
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
