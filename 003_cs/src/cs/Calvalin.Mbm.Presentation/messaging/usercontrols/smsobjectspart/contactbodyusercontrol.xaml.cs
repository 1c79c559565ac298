using System.Windows.Controls;

namespace Calvalin.Mbm.Messaging.UserControls
{
    /// <summary>
    /// The body part of an expander contains an instance of this UserControl class.
    /// 
    /// Initializes a new instance of the ContactBodyUserControl class
    /// </summary> 
    public partial class ContactBodyUserControl : UserControl
    {
        /// <summary>
        /// Only loads the XAML. It becomes expander content once assigned to
        /// ListItemUserControl.Body.
        /// </summary>
        public ContactBodyUserControl()
        {
            InitializeComponent();
        }
    }
}
