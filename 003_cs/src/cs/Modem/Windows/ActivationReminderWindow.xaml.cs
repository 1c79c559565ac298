namespace Calvalin.Mbm.Modem.Windows
{
    /// <summary>
    /// The activation reminder; Info holds the operator's reminder control.
    /// </summary>
    public partial class ActivationReminderWindow : WindowBase
    {
        public ActivationReminderWindow()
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
