using Calvalin.Mbm.Modem.Windows;

namespace Calvalin.Mbm.Positioning.Windows
{
    /// <summary>
    /// Interaction logic for AdvancedSettingsWindow.xaml: the SUPL (A-GPS server) settings of the
    /// positioning model's configuration. Apply and Cancel are the commands "Apply" and "Reject" of
    /// the SUPL configuration, which closes the window ("CloseAdvancedSettings").
    /// </summary>
    public partial class AdvancedSettingsWindow : WindowBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AdvancedSettingsWindow"/> class.
        /// </summary>
        public AdvancedSettingsWindow()
        {
            InitializeComponent();
        }
        #endregion
    }
}
