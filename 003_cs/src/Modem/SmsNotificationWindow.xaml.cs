/*
 * Code-behind for a WPF notification window; the constructor only loads the layout defined in its
 * XAML through InitializeComponent.
 */
using System.Windows;
using System.Windows.Media.Animation;
using Calvalin.Mbm.Message;

namespace Calvalin.Mbm.Modem.Windows
{
    /// <summary>
    /// Interaction logic for SmsNotificationWindow.xaml
    /// </summary>
    public partial class SmsNotificationWindow : Window
    {
        public SmsNotificationWindow()
        {
            InitializeComponent();
        }
    }
}
