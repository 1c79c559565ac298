using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Calvalin.Mbm.Modem.UserControls
{
    /// <summary>
    /// Interaction logic for SimToolkitProactive.xaml
    /// </summary>
    public partial class SimToolkitControl : UserControl
    {
        /// <summary>
        /// Only loads the XAML-defined content; no code-behind logic is added here.
        /// </summary>
        public SimToolkitControl()
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
        }

    }
}
