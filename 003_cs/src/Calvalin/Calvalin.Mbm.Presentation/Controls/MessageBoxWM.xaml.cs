/*
 * Backs a message dialog whose button handlers each store a MbmDialogResult in Result and close
 * the window, so the caller reads Result once the window has closed. The constructor makes the
 * application's main window the owner and centres on it when it can, and centres on the screen
 * otherwise.
 */
using System;
using System.Windows;
using Calvalin.Mbm.Enums;

namespace Calvalin.Mbm.Controls
{
    /// <summary>
    /// Interaction logic for MessageBoxWM.xaml
    /// </summary>
    public partial class MessageBoxWM
    {
        public MbmDialogResult Result { get; set; }

        public CloseMessageBoxOnEvent CloseEvent { get; set; }

        public MessageBoxWM()
        {
            InitializeComponent();
            // Result stays None when the window is closed by any means other than these buttons.
            Result = MbmDialogResult.None;
            ShowInTaskbar = false;
            ShowActivated = true;

            CloseEvent = CloseMessageBoxOnEvent.None;

            try
            {
                // Assigning Owner throws InvalidOperationException when the main window cannot own
                // this one, for example when it has not been shown yet, and the catch then falls
                // back to centring on the screen.
                Owner = Application.Current.MainWindow;
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            catch (InvalidOperationException)
            {
                // if no parent
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
        }

        private void YesClick(object sender, RoutedEventArgs e)
        {
            Result = MbmDialogResult.Yes;
            Close();
        }

        private void NoClick(object sender, RoutedEventArgs e)
        {
            Result = MbmDialogResult.No;
            Close();
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            Result = MbmDialogResult.OK;
            Close();
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            Result = MbmDialogResult.Cancel;
            Close();
        }

        private void SaveClick(object sender, RoutedEventArgs e)
        {
            Result = MbmDialogResult.Save;
            Close();
        }

        private void ChangeClick(object sender, RoutedEventArgs e)
        {
            Result = MbmDialogResult.Change;
            Close();
        }
    }
}
