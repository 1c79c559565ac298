using System.Windows;
using System.Windows.Controls;

namespace Calvalin.Mbm.Messaging.UserControls
{
    /// <summary>
    /// The header part of an expander contains an instance of this UserControl class.
    /// <para>Initializes a new instance of the GroupHeaderUserControl class</para>
    /// </summary>
    public partial class GroupHeaderUserControl : UserControl
    {
        /// <summary>
        /// Only loads the XAML. As a Header, its exact type selects SMSGroupHeaderBG in
        /// OnHeaderPropertyChanged.
        /// </summary>
        public GroupHeaderUserControl()
        {
            InitializeComponent();
        }
    }
}
