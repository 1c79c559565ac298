namespace Calvalin.Mbm.Modem.Windows
{
    /// <summary>
    /// The frequency band dialog.
    /// </summary>
    public partial class FrequencyBandWindow : WindowBase
    {
        public FrequencyBandWindow()
        {
            InitializeComponent();
        }
    }
}
