/*
 * Code-behind for the finish dialog user control; its constructor only loads the XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Calvalin.Mbm.FirmwareUpdater.Usercontrols
{
    /// <summary>
    /// Interaction logic for FinishDialogControl.xaml
    /// </summary>
    public partial class FinishDialogControl : UserControl
    {
        public FinishDialogControl()
        {
            InitializeComponent();
        }
    }
}
