/*
 * Keeps the most recently constructed instance in a static field, so static callers can set that
 * instance's concatenation combo box text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Threading;


namespace Calvalin.Mbm.Messaging.UserControls
{
    /// <summary>
    /// Interaction logic for SmsMainUserControl.xaml
    /// </summary>
    public partial class SmsMainUserControl : UserControl
    {
        private static SmsMainUserControl instance;
        public SmsMainUserControl()
        {
            InitializeComponent();
            instance = this;
        }

        public static void SetSmsMaxConcat(int index)
        {
            if (instance == null)
                return;

            // Hands the assignment to MbmFramework.Thread.ExecuteOnMainThread instead of running
            // it on the calling thread; for example, index 5 sets the text to "5".
            MbmFramework.Thread.ExecuteOnMainThread(new ThreadStart(() => instance.maxConcatComboBox.Text = index.ToString()));
        }
    }
}
