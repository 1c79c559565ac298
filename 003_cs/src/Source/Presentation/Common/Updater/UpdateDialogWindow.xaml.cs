using System.Windows.Controls;

namespace Calvalin.Mbm.Presentation.Updater
{
    /// <summary>
    /// Interaction logic for UpdateDialogWindow.xaml
    /// </summary>
    public partial class UpdateDialogWindow
    {
        public UpdateDialogWindow()
        {
            // Loads the markup from UpdateDialogWindow.xaml; named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
