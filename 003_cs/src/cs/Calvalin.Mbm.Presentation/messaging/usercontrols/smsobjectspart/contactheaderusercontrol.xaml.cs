using System.Windows.Controls;
using System.Windows;

namespace Calvalin.Mbm.Messaging.UserControls
{
    /// <summary>
    /// The header part of an expander contains an instance of this UserControl class.
    /// 
    /// Initializes a new instance of the ContactHeaderUserControl class
    /// </summary>
    public partial class ContactHeaderUserControl : UserControl
    {
        /// <summary>
        /// Only loads the XAML. As a Header, its exact type selects SMSContactHeaderBG in
        /// OnHeaderPropertyChanged.
        /// </summary>
        public ContactHeaderUserControl()
        {
            InitializeComponent();
        }
    }
}
