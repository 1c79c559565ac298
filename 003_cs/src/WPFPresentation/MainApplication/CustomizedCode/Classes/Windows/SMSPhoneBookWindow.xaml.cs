/*
 * Window that shows a new AddNumbersFromPhoneBookControl; the control is assigned after
 * InitializeComponent, because the named content element exists only once the XAML has loaded.
 */
using System.Windows;
using Calvalin.Mbm.Messaging.UserControls;

namespace Calvalin.Mbm.Customization.Windows
{
    /// <summary>
    /// Interaction logic for SMSPhoneBookWindow.xaml
    /// </summary>
    public partial class SMSPhoneBookWindow : Window
    {
        public SMSPhoneBookWindow()
        {
            InitializeComponent();
            content.Content = new AddNumbersFromPhoneBookControl();
        }
    }
}
