using System.Windows;
using System.Windows.Controls;

using Calvalin.Mbm.Debug.Windows;
using Calvalin.Mbm.Transport.Gui;
using Calvalin.Mbm.Debug.Gui;

using Calvalin.Mbm.MbmFramework;
namespace Calvalin.Mbm.Debug.UserControls
{
    /// <summary>
    /// Interaction logic for MainUserControl.xaml
    /// </summary>
    public partial class MainUserControl
    {
        public MainUserControl()
        {
            InitializeComponent();
        }
    }
}
