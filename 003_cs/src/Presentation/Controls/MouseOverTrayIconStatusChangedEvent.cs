/*
 * Defines a handler signature that takes one bool, isMouseOver, and returns nothing.
 */
namespace Calvalin.Mbm.Controls
{
    public delegate void MouseOverTrayIconStatusChangedEvent(bool isMouseOver);
}
