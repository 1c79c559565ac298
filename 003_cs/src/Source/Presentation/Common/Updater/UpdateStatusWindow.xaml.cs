using System.Windows;
using System.Windows.Controls;

namespace Calvalin.Mbm.Presentation.Updater
{
    /// <summary>
    /// Interaction logic for UpdateStatusWindow.xaml
    /// </summary>
    public partial class UpdateStatusWindow
    {
        public UpdateStatusWindow()
        {
            // Loads the markup from UpdateStatusWindow.xaml; named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
