using System.Windows;


namespace Calvalin.Mbm.Debug.Windows
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // Loads the markup from MainWindow.xaml; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
