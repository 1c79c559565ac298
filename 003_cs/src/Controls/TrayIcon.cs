using System;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Interop;
using Calvalin.Mbm;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Native;
using System.Threading;
using System.Timers;


namespace Calvalin.Mbm.Controls
{
    /// <summary>
    /// This class controls the tray icon
    /// </summary>
    public class TrayIcon
    {
        /// <summary>
        /// This class never sets the icon image, text or visibility, so that is left to whoever
        /// holds this property.
        /// </summary>
        public NotifyIcon NotifyIcon
        {
            get
            {
                return mNotifyIcon;
            }
        }

        /// <summary>
        /// Raised with true on every show and false on every hide, including ShowPopup, ClosePopup
        /// and window replacement, so false can arrive when nothing was visible.
        /// </summary>
        public event MouseOverTrayIconStatusChangedEvent MouseOverChanged;

        private NotifyIcon mNotifyIcon;
        private Window mStatusWindow;
        private System.Timers.Timer mStatusWindowTimer;
       
        private bool mAlwaysShowPopup;
        private System.Timers.Timer mHideTimer;

        private Native.Point mLastCursorPositionOnIcon;
        private Native.Point mCurrentCursorPosition;
        private object mLockUpdateWindow;

        public TrayIcon(Window statusWindow, Dispatcher mainDispatcher)
        {
            mStatusWindow = statusWindow;

            mNotifyIcon = new NotifyIcon();
            // NotifyIcon has no leave event and MouseMove arrives only while the pointer is over
            // the icon, so leaving is detected by polling in mStatusWindowTimer_Elapsed.
            mNotifyIcon.MouseMove += new MouseEventHandler(mNotifyIcon_MouseMove);

            InitStatusWindow();

            // The timer will wait 300 milliseconds before hide or show the status window
            // Otherwise, mouse move will trigger the Hide or Show function
            
            mStatusWindowTimer = new System.Timers.Timer(300);
            // AutoReset stays on, so this fires every 300 ms until HideStatusWindow stops it;
            // Elapsed runs on a thread-pool thread.
            mStatusWindowTimer.Elapsed += new System.Timers.ElapsedEventHandler(mStatusWindowTimer_Elapsed);
            
            mLastCursorPositionOnIcon = new Native.Point();
            mCurrentCursorPosition = new Native.Point();
            mLockUpdateWindow = new object();
        }

        /// <summary>
        /// Set a new status window.
        /// Use this when language changes
        /// </summary>
        /// <param name="pStatusWindow"></param>
        public void SetNewStatusWindow(Window pStatusWindow )
        {
            // A null argument keeps the current window; exceptions below are logged, not thrown.
            if (pStatusWindow == null)
                return;

            lock (mLockUpdateWindow)
            {
                 try
                 {
                    MbmFramework.Debug.Log(Severity.Verbose,"Setting new status window");

                    if (mStatusWindow != null)
                    {
                        // The old window is hidden and closed before the swap so it never stays on
                        // screen.
                        HideStatusWindow();
                        mStatusWindow.Close();
                        mStatusWindow = null;
                    }

                    mStatusWindow = pStatusWindow;
                    InitStatusWindow();
                 }
                 catch (Exception ex)
                    {
                        MbmFramework.Debug.LogException(ex, "TrayIcon.SetNewStatusWindow", "Exception: ");
                    }
                }

          }

        /// <summary>
        /// Displays the tray popup for a specified timeout (ms), independently of mouse position
        /// </summary>
        /// <param name="timeout"></param>
        public void ShowPopup(int timeout)
        {            
            // Set before showing so a pending hover tick returns early and cannot hide the popup
            // before the timeout.
            mAlwaysShowPopup = true;

            Native.Point currentCursorPosition =  new Native.Point();
            MbmFramework.Native.GetCursorPosFx(ref currentCursorPosition);
            MbmPresentation.WindowHelper.SetStatusWindowLocation(currentCursorPosition, mStatusWindow);
            
            ShowStatusWindow();

            // A second call replaces the running hide timer, so the popup stays for the newest
            // timeout counted from now.
            if (mHideTimer != null)
            {
                mHideTimer.Stop();
                mHideTimer.Dispose();
            }

            // Interval is in milliseconds; System.Timers.Timer throws ArgumentException for zero
            // or negative values.
            mHideTimer = new System.Timers.Timer(timeout);
            mHideTimer.Elapsed += (o, e) =>
            {
                ClosePopup();
            };

            mHideTimer.Start();
        }

        /// <summary>
        /// Closes the tray popup
        /// </summary>
        public void ClosePopup()
        {
            // timer elapsed on background thread, dispatch to main thread
            MbmFramework.Thread.ExecuteOnMainThread(() =>
            {
                // Null means no popup is open, so a repeated call does nothing; clearing the flag
                // hands control back to hover tracking.
                if (mHideTimer != null)
                {
                    mAlwaysShowPopup = false;

                    HideStatusWindow();

                    mHideTimer.Stop();
                    mHideTimer.Dispose();
                    mHideTimer = null;
                }
            });
        }

        private void mNotifyIcon_MouseMove(object sender, MouseEventArgs e)
        {
            lock (mLockUpdateWindow) 
            { 
                // Starting only when stopped keeps the first tick 300 ms after the first move
                // instead of pushing it back on every move; each move just refreshes the recorded
                // point.
                try
                {
                    // get the last mouse position on the icon
                    MbmFramework.Native.GetCursorPosFx(ref mLastCursorPositionOnIcon);
                    // if the timer is stoped, start it for 300 milliseconds
                    if (!mStatusWindowTimer.Enabled)
                    {
                        // Timer for estimate the current position of the mouse on the icon
                        mStatusWindowTimer.Start();
                    }
                }
                catch (Exception ex)
                {
                    MbmFramework.Debug.LogException(ex, "TrayIcon.m_notifyIcon_MouseMove", "Exception: ");
                }
            }
            

        }
        private void mStatusWindowTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The status window is a WPF window and may only be touched from the thread that owns
            // it.
            MbmFramework.Thread.ExecuteOnMainThread(() =>
            {
                this.ToggleStatusWindow();
            });
        }

        private void ToggleStatusWindow()
        {
            // While a ShowPopup popup is up, hover neither shows nor hides it.
            if (mAlwaysShowPopup)
                return;
            
            lock (mLockUpdateWindow)
            {

                // The pointer counts as on the icon only if it has not moved since the last
                // MouseMove. Once it leaves, the recorded point goes stale, e.g. last (100,700)
                // against now (400,300), and the window hides.
                try
                {
                 // Get the current mouse status
                 MbmFramework.Native.GetCursorPosFx(ref mCurrentCursorPosition);
                 // if the mouse pointer is still on the icon and the status window is hide show the status window
                 if (mCurrentCursorPosition.Equals(mLastCursorPositionOnIcon) && !mStatusWindow.IsVisible)
                 {
                     MbmPresentation.WindowHelper.SetStatusWindowLocation(mCurrentCursorPosition, mStatusWindow);
                     ShowStatusWindow();
                 }
                 // if the mouse pointer is not on the icon and is visible hide the status window
                 else if (!mCurrentCursorPosition.Equals(mLastCursorPositionOnIcon) && mStatusWindow.IsVisible)
                 {
                     HideStatusWindow();
                 }                         
                }
                catch (Exception ex)
                {
                    MbmFramework.Debug.LogException(ex, "TrayIcon.ToggleStatusWindow", "Exception: ");
                }
            }
                                   

        }
        /// <summary>
        /// Show the status window
        /// </summary>
        private void ShowStatusWindow()
        {          
            // Restores it if minimized and keeps it above ordinary windows each time it is shown.
            mStatusWindow.WindowState = WindowState.Normal;
            mStatusWindow.Topmost = true;
            mStatusWindow.Show();
            OnMouseOverChanged(true);
            MbmFramework.Debug.Log(Severity.Verbose,"Show Window, IsVisible = {0}, State = {1}", mStatusWindow.IsVisible, mStatusWindow.WindowState);
        }

        /// <summary>
        /// Hide the status window
        /// </summary>
        private void HideStatusWindow()
        {
            // Stopping the poll here means hover tracking resumes only with the next MouseMove.
            mStatusWindowTimer.Stop();
            mStatusWindow.Hide();
            OnMouseOverChanged(false);
            MbmFramework.Debug.Log(Severity.Verbose,"Hide Window, IsVisible = {0}", mStatusWindow.IsVisible);
        }

        /// <summary>
        /// Initialize the status window
        /// </summary>
        private void InitStatusWindow()
        {
            // The popup must not appear in the taskbar or take focus from the active window.
            mStatusWindow.ShowInTaskbar = false;
            mStatusWindow.ShowActivated = false;
            mStatusWindow.Focusable = false;
            
            // Set status window outside the screen
            mStatusWindow.Top = 5000;
            // One show and hide at 5000,5000 lets the window complete its first show off-screen,
            // unseen; later shows are placed by SetStatusWindowLocation.
            mStatusWindow.Left = 5000;
            mStatusWindow.Show();
            mStatusWindow.Hide();
        }

        private void OnMouseOverChanged(bool isMouseOver)
        {
            MbmFramework.Debug.Log(Severity.Info, "OnMouseOverChanged, IsMouseOver = {0}", isMouseOver);
            // Copying the delegate first avoids a null call if the last handler unsubscribes
            // between the check and the invoke.
            MouseOverTrayIconStatusChangedEvent listener = MouseOverChanged;
            if (listener != null)
            {
                listener(isMouseOver);
            }
        }
    }
}
