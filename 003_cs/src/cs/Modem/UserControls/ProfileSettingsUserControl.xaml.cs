using System.Windows;
using System.Windows.Input;

namespace Calvalin.Mbm.Modem.UserControls
{
    /// <summary>
    /// The profile list of the settings.
    /// </summary>
    public partial class ProfileSettingsUserControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Raised when a profile of the list is double-clicked; the original source is the profile.
        /// </summary>
        public static readonly RoutedEvent ProfileListDoubleClickEvent = EventManager.RegisterRoutedEvent(
            "ProfileListDoubleClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ProfileSettingsUserControl));

        public ProfileSettingsUserControl()
        {
            InitializeComponent();
        }

        private void OnProfileListMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (profileList.SelectedItem != null)
            {
                RaiseEvent(new RoutedEventArgs(ProfileListDoubleClickEvent, profileList.SelectedItem));
            }
        }
    }
}
