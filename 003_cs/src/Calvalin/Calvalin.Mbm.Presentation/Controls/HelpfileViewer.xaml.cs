/*
 * Shows a window whose bindings read the positioning messages, customization and style held by
 * MbmPresentation.
 */
using System.Windows;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Positioning.Style;

namespace Calvalin.Mbm.Controls
{
    /// <summary>
    /// Interaction logic for HelpfileViewer.xaml
    /// </summary>
    public partial class HelpfileViewer : Window
    {
        public HelpfileViewer()
        {
            InitializeComponent();

            // Anonymous types are read-only and raise no change events, so later reassignments of
            // these MbmPresentation members do not reach this window.
            DataContext = new
            {
                Message = MbmPresentation.MbmMessage.PositioningMessage,
                Customization = MbmPresentation.Customization.Positioning,
                Style = MbmPresentation.MbmStyle.PositioningStyle
            };
        }
    }
}
