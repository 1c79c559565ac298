using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Calvalin.Mbm.Messaging.UserControls
{
    /// <summary>
    /// Interaction logic for ManageContactsUserControl.xaml
    /// </summary>
    public partial class ManageContactsUserControl : UserControl
    {
        /// <summary>
        /// Only loads the XAML-defined content; this control adds no code-behind logic.
        /// </summary>
        public ManageContactsUserControl()
        {
            
            this.InitializeComponent();

            // Insert code required on object creation below this point.
        }
    }
}
