namespace Calvalin.Mbm.Modem.Windows
{
    /// <summary>
    /// The dialog to add, edit or copy a profile.
    /// </summary>
    public partial class ManageProfileWindow : WindowBase
    {
        public ManageProfileWindow()
        {
            InitializeComponent();
        }
    }
}
