/*
 * Shows a license dialog whose buttons store the user's answer in HasAgreed and then close the
 * window, so the caller reads HasAgreed once the dialog has closed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Positioning.Style;

namespace Calvalin.Mbm.Controls
{
    /// <summary>
    /// Interaction logic for LicenseWindow.xaml
    /// </summary>
    public partial class LicenseWindow : Window
    {
        /// <summary>
        /// Registered without metadata, so HasAgreed starts as false and stays false unless Agree
        /// is pressed.
        /// </summary>
        public static DependencyProperty HasAgreedProperty = DependencyProperty.Register("HasAgreed", typeof(bool), typeof(LicenseWindow));

        public bool HasAgreed
        {
            get { return (bool)GetValue(HasAgreedProperty); }
            set { SetValue(HasAgreedProperty, value); }
        }

        public LicenseWindow()
        {
            this.InitializeComponent();
            // Binds the XAML to a resource object built from the positioning message,
            // customization and style entries of MbmPresentation.
            this.DataContext = new MbmPresentation.MbmResource<GpsMessage, GPSCustomization, PositioningStyle>(MbmPresentation.MbmMessage.PositioningMessage, MbmPresentation.Customization.Positioning, MbmPresentation.MbmStyle.PositioningStyle);
        }

        void AgreeClick(object sender, RoutedEventArgs e)
        {
            this.HasAgreed = true;
            this.Close();
        }

        void DeclineClick(object sender, RoutedEventArgs e)
        {
            this.HasAgreed = false;
            this.Close();
        }

        /// <summary>
        /// Closes without touching HasAgreed, so the answer keeps its current value, which is false
        /// unless Agree was pressed.
        /// </summary>
        void CloseClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
