/*
 * Displays the object given to the constructor through data binding and raises ClosePressed when
 * the close button is clicked.
 */
using System;
namespace Calvalin.Mbm.Messaging.UserControls
{
    public partial class ViewClassZeroSMSControl : System.Windows.Controls.UserControl
    {
        public event EventHandler ClosePressed;

        public ViewClassZeroSMSControl(object sms)
        {
            InitializeComponent();
            // Bindings resolve against this object, and its type is not checked here.
            this.DataContext = sms;
        }

        private void CloseBtnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // With no subscribers the click is ignored.
            if (ClosePressed != null)
                ClosePressed(this, new EventArgs());
        }
    }
}
