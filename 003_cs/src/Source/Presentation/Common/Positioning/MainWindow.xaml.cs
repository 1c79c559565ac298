using System.Timers;
using System.Windows;
using System.Windows.Interop;

using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Modem.Windows;
using Calvalin.Mbm.Presentation.Updater;

namespace Calvalin.Mbm.Positioning.Windows
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : WindowBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindow"/> class.
        /// </summary>
        public MainWindow()
        {
            // Loads MainWindow.xaml for the positioning window. The WindowBase constructor has
            // already run before this line.
            InitializeComponent();
        }
        #endregion
    }
}
