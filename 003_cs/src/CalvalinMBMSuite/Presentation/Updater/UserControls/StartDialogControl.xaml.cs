/*
 * Code-behind for the start dialog user control, whose constructor does nothing but load its XAML.
 */
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Calvalin.Mbm.FirmwareUpdater.Usercontrols
{

    /// <summary>
    /// Interaction logic for StartDialogControl.xaml
    /// </summary>
    public partial class StartDialogControl : UserControl
    {
        public StartDialogControl()
        {
            InitializeComponent();
        }
    }
}
