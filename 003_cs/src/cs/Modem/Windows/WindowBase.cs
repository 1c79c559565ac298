namespace Calvalin.Mbm.Modem.Windows
{
    /// <summary>
    /// Base class for all windows.
    /// </summary>
    public class WindowBase : System.Windows.Window
    {
        public WindowBase()
        {
            // We need to listen for IsVisibleChanged events so that we can keep the window inside the virtual screen.
            IsVisibleChanged += WindowBase_IsVisibleChanged;
        }

        /// <summary>
        /// Clamps the window into the virtual screen each time it is shown; later moves are not
        /// checked.
        /// </summary>
        private void WindowBase_IsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // See if the IsVisibleChanged event was triggered.
            if (e.Property.PropertyType != typeof(bool))
            {
                return;
            }
            // Only when the window is visible are we supposed to do anything.
            if ((bool)e.NewValue == false)
            {
                return;
            }

            // Check if the window is inside the virtual screen.
            double top = Top;
            // Both values are read before either is changed.
            double left = Left;
            // Left is outside.
            if (left < 0)
            {
                Left = 0;
            }
            // Right is outside (Width might have changed, so get it from the window).
            else if (left + Width > System.Windows.SystemParameters.VirtualScreenWidth)
            {
                // With VirtualScreenWidth 1920, Width 800 and Left 1500, Left becomes 1120.
                Left = System.Windows.SystemParameters.VirtualScreenWidth - Width;
            }
            // Top is outside.
            if (top < 0)
            {
                Top = 0;
            }
            // Bottom is outside (Height might have changed, so get it from the window).
            else if (top + Height > System.Windows.SystemParameters.VirtualScreenHeight)
            {
                // Same as the width case: Height 600 on a 1080 screen puts Top at 480.
                Top = System.Windows.SystemParameters.VirtualScreenHeight - Height;
            }
        }
    }
}
