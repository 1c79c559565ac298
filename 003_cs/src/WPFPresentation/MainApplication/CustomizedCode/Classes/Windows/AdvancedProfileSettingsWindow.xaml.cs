using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Calvalin.Mbm.Customization.Windows
{
    /// <summary>
    /// Interaction logic for AdvancedProfileSettingsWindow.xaml
    /// </summary>
    public partial class AdvancedProfileSettingsWindow : Window
    {

        #region Constructor
       
        /// <summary>
        /// Initializes a new instance of the <see cref="AdvancedProfileSettingsWindow"/> class.
        /// </summary>
        public AdvancedProfileSettingsWindow()
        {
            // Loads the XAML markup and its named elements; nothing declared in XAML exists before
            // this runs.
            InitializeComponent();
        }

        #endregion
    }
}
