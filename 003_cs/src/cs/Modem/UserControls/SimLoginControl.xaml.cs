using System.Windows;

namespace Calvalin.Mbm.Modem.UserControls
{
    /// <summary>
    /// The PIN entry of the main window: the PIN, PUK or lock code (Login), or a new PIN (ChangePin).
    /// </summary>
    public partial class SimLoginControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// What the control asks for.
        /// </summary>
        public enum ControlType
        {
            Login,
            ChangePin,
        }

        /// <summary>
        /// Raised when the PIN box becomes visible or hidden; the original source is the PIN box.
        /// </summary>
        public static readonly RoutedEvent PinBoxIsVisibleChangedEvent = EventManager.RegisterRoutedEvent(
            "PinBoxIsVisibleChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SimLoginControl));

        public SimLoginControl()
        {
            InitializeComponent();
        }

        public ControlType Type { get; set; }

        private void OnPinBoxIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(PinBoxIsVisibleChangedEvent, pinBox));
        }
    }
}
