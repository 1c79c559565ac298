/*
 * Code-behind for the update dialog user control; the constructor only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Calvalin.Mbm.FirmwareUpdater.Usercontrols
{
    /// <summary>
    /// Interaction logic for UpdateDialogControl.xaml
    /// </summary>
    public partial class UpdateDialogControl : UserControl
    {
        public UpdateDialogControl()
        {
            InitializeComponent();
        }
    }
}
