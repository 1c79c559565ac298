using Calvalin.Mbm.Enums;
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Forms;
using LogLevel = Calvalin.Mbm.Debug.Severity;
using NativePoint = Calvalin.Mbm.Native.Point;
using Rect = Calvalin.Mbm.Native.Rect;

namespace Calvalin.Mbm.Controls
{
    public class WindowHelper
    {
        internal WindowHelper()
        {
        }

        /// <summary>
        /// Set window. 
        /// </summary>
        /// <param name="currentCursorPos">Current cursor position</param>
        /// <param name="window">Window that we want to set location</param>
        public void SetStatusWindowLocation(NativePoint currentCursorPos, Window window)
        {
            // Get task-bar position .
            Rect taskBarRect = MbmFramework.Native.GetTaskBarPosition();

            // Get task-bar position.
            WindowPos winPos = GetTaskbarPosition(taskBarRect);

            WindowInteropHelper winHandle = new WindowInteropHelper(window);
            HwndSource source = HwndSource.FromHwnd(winHandle.Handle);
            // Without an HWND (the window has not been shown yet) the window is left where it is.
            if (null == source)
            {
                return;
            }
            if (null == source.CompositionTarget)
            {
                return;
            }

            // Transform from device dependent resolution to device independent units
            System.Windows.Media.Matrix matrix = source.CompositionTarget.TransformFromDevice;

            // Task-bar rectangle.
            Point tBarTopLeft = matrix.Transform(new Point(taskBarRect.left, taskBarRect.top));
            Point tBarBottomRight = matrix.Transform(new Point(taskBarRect.right, taskBarRect.bottom));

            // Cursor position.
            Point cursorPos = matrix.Transform(new Point(currentCursorPos.x, currentCursorPos.y));

            // Set window position
            double l = 0, t = 0;

            switch (winPos)
            {
                // Top bar places the window below it; Bottom places it above; Left places it to
                // the right; Right places it to the left. The window's far edge aligns with the
                // bar's right or bottom end.
                case WindowPos.Top:
                    // depending on where the task bar is
                    l = tBarBottomRight.X - window.Width;
                    t = tBarBottomRight.Y;
                    break;
                case WindowPos.Bottom:
                    // depending on where the task bar is
                    l = tBarBottomRight.X - window.Width;
                    t = tBarTopLeft.Y - window.Height;
                    break;
                case WindowPos.Left:
                    // depending on where the task bar is
                    l = tBarBottomRight.X;
                    t = tBarBottomRight.Y - window.Height;
                    break;
                case WindowPos.Right:
                    // depending on where the task bar is
                    l = tBarTopLeft.X - window.Width;
                    t = tBarBottomRight.Y - window.Height;
                    break;
            }

            MbmFramework.Debug.Log(LogLevel.Info, "Update {0} position, Left = {1}, Top = {2}", window.Name, l, t);

            window.Left = l;
            window.Top = t;

            // Drawing.Rectangle is using System.Drawing not Native (Point or Rectangle)
            System.Drawing.Rectangle staRect = new System.Drawing.Rectangle((int)window.Left, (int)window.Top, (int)window.Width, (int)window.Height);
            System.Drawing.Point cursorPt = new System.Drawing.Point((int)cursorPos.X, (int)cursorPos.Y);
            if (staRect.Contains(cursorPt))
            {
                switch (winPos)
                {
                    case WindowPos.Top:
                        // With a top taskbar the window moves down by its height; in every other
                        // case it moves up.
                        window.Top += window.Height; 
                        break;
                    default:
                        window.Top -= window.Height; // Status windows is on top of taskbar then return it's original position 
                        break;
                }
            }
        }

        /// <summary>   
        /// Get the position of the task-bar.
        /// </summary>
        /// <param name="rec">The rectangle that define the task-bar.</param>
        /// <returns>The task-bar position.</returns>
        private WindowPos GetTaskbarPosition(Rect rec)
        {
            // Bottom is the result when no screen matches the taskbar rectangle.
            WindowPos retval = WindowPos.Bottom;

            foreach (Screen screen in Screen.AllScreens)
            {
                // The first screen whose left or right edge the bar touches decides. The tests run
                // in order, top edge, then bottom edge, then left edge, and Left is what remains.
                if (RectOnScreen(rec, screen))
                {
                    // Bottom
                    if (rec.top != 0)
                    {
                        return WindowPos.Bottom;
                    }

                    // Top
                    if (rec.bottom != screen.Bounds.Height)
                    {
                        return WindowPos.Top;
                    }

                    // Right
                    if (rec.left != screen.Bounds.X)
                    {
                        return WindowPos.Right;
                    }

                    // Left
                    return WindowPos.Left;
                }
            }

            return retval;
        }

        /// <summary>   
        /// Check if the rectangle touches the left or right edge of the screen.
        /// </summary>
        /// <param name="rec">The rectangle that define the task-bar.</param>
        /// <param name="screen">The screen</param>
        private bool RectOnScreen(Rect rec, Screen screen)
        {
            // A horizontal bar touches both edges, and a vertical bar touches one of them.
            if (rec.left == screen.Bounds.X || rec.right == screen.Bounds.Right)
            {
                return true;
            }

            return false;
        }
    }
}
