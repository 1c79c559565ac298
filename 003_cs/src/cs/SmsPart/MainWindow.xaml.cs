/*
 * A window built from markup; inheriting WindowBase shifts it back inside the virtual screen each
 * time it is shown.
 */
using Calvalin.Mbm.Modem.Windows;
using System.Windows.Controls;
namespace Calvalin.Mbm.Messaging.Windows
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : WindowBase
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
