/*
 * Compose control for a new SMS. Static setters fill its phone-number and message boxes from
 * outside through the main-thread helper, and the phone-number box takes focus whenever it becomes
 * visible.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Threading;

namespace Calvalin.Mbm.Messaging.UserControls
{
	/// <summary>
	/// Interaction logic for NewSMSControl.xaml
	/// </summary>
	public partial class NewSMSControl : UserControl
	{
        /// <summary>
        /// Holds the most recently constructed control. Each new instance replaces the reference,
        /// so the static setters act on the latest one.
        /// </summary>
        private static NewSMSControl instance;

		#region Constructor
		public NewSMSControl()
		{
			this.InitializeComponent();
            instance = this;
		}

        public static void SetContactText(string text)
        {
            // Until a control has been constructed there is no target, so the text is dropped
            // silently.
            if (instance == null)
                return;
            // This call uses the DataBind dispatcher priority. SetMessageText uses the overload
            // without a priority.
            MbmFramework.Thread.ExecuteOnMainThread(
                DispatcherPriority.DataBind,
                delegate
                {
                    instance.phoneNumberTextBox.Text = text;
                    // Places the caret after the last character. For a 10-character number,
                    // SelectionStart becomes 10.
                    instance.phoneNumberTextBox.SelectionStart = instance.phoneNumberTextBox.Text.Length;
                }
                );
        }
        
        public static void SetMessageText(string text)
        {
            if (instance == null)
                return;
            MbmFramework.Thread.ExecuteOnMainThread(
                delegate
                {
                    instance.smsMessageTextBox.Text = text;
                    // Same rule for the message box: the caret moves to the end of the new text.
                    instance.smsMessageTextBox.SelectionStart = instance.smsMessageTextBox.Text.Length;
                }
                );
        }
		#endregion
        #region OnVisibleChanged handlers

        private void OnPhoneNumberIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Acts only when the box becomes visible, not when it is hidden.
            if ((bool)e.NewValue)
            {
                MbmFramework.Thread.ExecuteOnMainThread(
                    delegate
                    {
                        phoneNumberTextBox.Focus();
                    }
                    );
            }
        }

        #endregion
    }
}
