/*
 * Code-behind for a reminder control laid out in XAML; its only logic opens clicked hyperlinks
 * outside the application.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Calvalin.Mbm.Modem.UserControls
{
    /// <summary>
    /// Interaction logic for ActivationReminder.xaml
    /// </summary>
    public partial class ActivationReminderGalrotroControl : UserControl
    {
        public ActivationReminderGalrotroControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Hands the link's absolute URI to Process.Start so the shell's default handler opens it.
        /// Handled is set only on success, and a failure is logged as a warning rather than thrown.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(e.Uri.AbsoluteUri);
                e.Handled = true;
            }
            catch (Exception ex)
            {
                MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.Warning, "Failed to open link {0}. {1}", e.Uri.AbsoluteUri, ex.Message);
            }
        }
    }
}
