/*
 * Code-behind for a WPF user control that only loads its markup-defined content and keeps no
 * fields, properties or handlers of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Calvalin.Mbm.Messaging.UserControls
{
    /// <summary>
    /// Interaction logic for AddNumbersFromPhoneBookControl.xaml
    /// </summary>
    public partial class AddNumbersFromPhoneBookControl : UserControl
    {
        #region Constructor

        public AddNumbersFromPhoneBookControl()
        {
            InitializeComponent();
        }
        #endregion
    }
}
