namespace Calvalin.Mbm.Modem.Windows
{
    /// <summary>
    /// The choice among several matching profiles.
    /// </summary>
    public partial class MultipleProfilesWindow : WindowBase
    {
        public MultipleProfilesWindow()
        {
            InitializeComponent();
        }
    }
}
