/*
 * Defines a routed help command, named HelpPressed, that F1 with no modifier keys triggers and
 * that shows the gesture text Help.
 */
using System.Windows.Input;

namespace Calvalin.Mbm.Input
{
    public class HelpCommand
    {
        public static RoutedUICommand HelpPressed = new RoutedUICommand("HelpPressed", "HelpPressed", typeof(HelpCommand), new InputGestureCollection(new InputGesture[] { new KeyGesture(Key.F1, ModifierKeys.None, "Help") }));
    }
}
