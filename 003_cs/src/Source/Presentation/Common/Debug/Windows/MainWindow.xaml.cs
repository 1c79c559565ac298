using System.Windows;

using Calvalin.Mbm.Debug.Gui;
using Calvalin.Mbm.Transport.Gui;

namespace Calvalin.Mbm.Debug.Windows
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
