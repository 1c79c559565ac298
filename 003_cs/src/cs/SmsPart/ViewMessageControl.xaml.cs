/*
 * Moves keyboard focus to the close button when the grid's visibility changes.
 */
namespace Calvalin.Mbm.Messaging.UserControls
{
    public partial class ViewMessageControl : System.Windows.Controls.UserControl
    {
        public ViewMessageControl()
        {
            InitializeComponent();
        }

        private void Grid_IsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // The focus call goes through the framework helper and runs on both hiding and
            // showing, since NewValue is not checked.
            MbmFramework.Thread.ExecuteOnMainThread(() =>
            {
                this.closeButton.Focus();
            });
        }
    }
}
