/*
 * Hosts the wireless manager as a tray-resident WPF application, or runs a one-shot PUK unblock
 * when started with that request. The constructor reads the arguments first. In unblock mode it
 * stops there and `Run` returns the unblock result. Otherwise it builds the model, the main
 * window, the status popup, the tray icon and its context menu, and `Run` enters the base message
 * loop. The model raises string-named events that `OnModelEvent` routes to handlers that open or
 * close dialogs; close requests are marshalled to the main thread. `PropertyChanged` notifications
 * from the device, connection, SIM, connection config and network rebuild the tray menu and icon
 * and toggle menu items. Power and session events turn SMS notification off and on. Each dialog
 * field is non-null only while its window exists. While a modal dialog is up,
 * `Application.Current.MainWindow` points at it and is restored when `ShowDialog` returns.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using Calvalin.Mbm.Controls;
using Calvalin.Mbm.Converters;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Input;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.MbmProcess;
using Calvalin.Mbm.MbmSystem;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.ModelObject;
using Calvalin.Mbm.Modem;
using Calvalin.Mbm.Modem.UserControls;
using Calvalin.Mbm.Modem.Windows;
using Calvalin.Mbm.Native;
using Calvalin.Mbm.Theme;
using Microsoft.Win32;
using Point = Calvalin.Mbm.Native.Point;
using LockType = Calvalin.MBM.LockType;
using Application = System.Windows.Application;
using Clipboard = System.Windows.Clipboard;
using ContextMenu = System.Windows.Forms.ContextMenu;
using MenuItem = System.Windows.Forms.MenuItem;

namespace Calvalin.Mbm.MbmApplication
{
    /// <summary>
    /// `Dispose` does not release the model or the windows. It hides the tray icon and calls
    /// `Shutdown`. It is reached from the "Exit" and "Dispose" model events and from the tray Exit
    /// item.
    /// </summary>
    class WirelessManagerApplication : MbmApplicationBase, IDisposable, IMbmApplication
    {
        #region Fields

        /// <summary>
        /// Chosen by `HandleInputArgs`. `UnblockPuk` makes the constructor skip all model and GUI
        /// setup, and makes `Run` return the stored unblock result instead of starting the message
        /// loop.
        /// </summary>
        private enum ApplicationMode
        {
            Normal,
            SingleApp,
            UnblockPuk,
        }

        /// <summary>
        /// Created once and kept for the application's lifetime: closing is cancelled and
        /// minimizing hides it, so the instance is reused by every `ShowMainWindow` call.
        /// </summary>
        private Window mMainWindow;
        /// <summary>
        /// Status window handed to the tray icon; `OnPowerModeChanged` replaces it with a fresh
        /// instance on resume.
        /// </summary>
        private Window mPopupWindow;
        /// <summary>
        /// Null whenever no notification window exists: `SmsNotification` creates it lazily and
        /// `HandleCloseSmsNotification` closes it and sets it back to null.
        /// </summary>
        private Window mSmsNotifcationWindow;

        /// <summary>
        /// Non-null only while the About dialog is open; the field is cleared after `ShowDialog`
        /// returns.
        /// </summary>
        private AboutWindow mAboutWindow;
        /// <summary>
        /// Uses the `AboutWindow` type as a host with a `UsageControl` body; non-null only while
        /// that dialog is shown.
        /// </summary>
        private AboutWindow mConnectionHistoryWindow;
        /// <summary>
        /// Non-null only while the settings dialog is modal. The manage-profile and frequency-band
        /// dialogs hand `MainWindow` back to it when they close.
        /// </summary>
        private DialogWindow mAdvancedSettingsWindow;
        /// <summary>
        /// Modeless, unlike the other dialogs, so it is cleared in its `Closed` handler rather than
        /// after a `ShowDialog` call.
        /// </summary>
        private Window mActivationReminderWindow;
        private Window mFrequencyBandWindow;
        private Window mMultipleProfilesWindow;
        private Window mManageProfileWindow;
        
        /// <summary>
        /// Obtained from `ModelFactory` and used as the `DataContext` of every window created here;
        /// its `ModelEvent` drives `OnModelEvent`.
        /// </summary>
        private IWirelessManagerModel mModel;

        private TrayIcon mTrayIcon;
        /// <summary>
        /// One menu object that is emptied and refilled by `UpdateTrayContextMenu`; the four items
        /// below are reused across rebuilds, so their `Text` and `Enabled` values carry over.
        /// </summary>
        private ContextMenu mContextMenu;
        private MenuItem mOpenWMContextMenuItem;
        private MenuItem mConnectionContextMenuItem;
        private MenuItem mRadioContextMenuItem;
        private MenuItem mExitContextMenuItem;
        /// <summary>
        /// Serializes context-menu rebuilds in `HandleTrayContextMenuUpdateChanged`, which is
        /// attached to two separate `PropertyChanged` sources.
        /// </summary>
        private Object mHandleTrayChangeLock = new Object();
        /// <summary>
        /// True only when the first argument is exactly "showgui"; `Run` then shows the main window
        /// at startup.
        /// </summary>
        private bool mStartUpWithGuiVisible = false;
        private ApplicationMode mApplicationMode;
        /// <summary>
        /// Return code from `Unblocker.Unblock`, handed back by `Run` in unblock mode.
        /// </summary>
        private int mUnblockResult;
        /// <summary>
        /// Set for the whole time `OpenMultipleProfiles` is inside `ShowDialog`, so repeated open
        /// requests are dropped.
        /// </summary>
        private bool mIsMultipleProfilesWindowOpen = false;
        /// <summary>
        /// Guards against opening a second About dialog and gates the clipboard copy, which only
        /// runs while the About dialog is showing.
        /// </summary>
        private bool mIsShowingAboutWindow = false;


        #endregion
        #region Constructor

        /// <summary>
        /// Arguments are read first because unblock mode must return before any window or model
        /// exists. `InitializeModel` must run before `InitializeGuiElements`, since the GUI setup
        /// reads styles, messages and data context from `mModel`.
        /// </summary>
        public WirelessManagerApplication( String[] args )
        {
            HandleInputArgs( args );
            if ( mApplicationMode == ApplicationMode.UnblockPuk )
            {
                return;
            }

            InitializeApplication();
            InitializeModel();
            InitializeGuiElements();
        }

        /// <summary>
        /// For null or empty arguments nothing is assigned, so the mode keeps its default,
        /// `Normal`, the first enum member. `["showgui"]` gives visible startup in Normal mode.
        /// `["unblock", a, b]` calls `Unblocker.Unblock(a, b)` and selects unblock mode. "unblock"
        /// with any other argument count falls through to Normal.
        /// </summary>
        private void HandleInputArgs( String[] args )
        {
            if ( args == null ) return;
            if ( args.Length == 0 ) return;

            // `String.Equals` is an ordinal, case-sensitive comparison here, so "ShowGui" would
            // leave the flag false.
            mStartUpWithGuiVisible = args[0].Equals( "showgui" );

            if ( args.Length == 3 && args[0].Equals( "unblock" ) )
            {
                MbmFramework.Debug.Log( Severity.Trace, "Unblock mode requested" );
                // Runs synchronously inside the constructor, before any window exists; its result
                // is held until `Run` is called.
                mUnblockResult = Unblocker.Unblock( args[1], args[2] );
                mApplicationMode = ApplicationMode.UnblockPuk;
                return;
            }

            mApplicationMode = ApplicationMode.Normal;
        }

        #endregion

        #region Event Overrides

        /// <summary>
        /// `SystemEvents` is static and keeps its subscribers alive, so the handlers added in
        /// `InitializeGuiElements` are detached here. Removing a delegate that is no longer
        /// attached does nothing, so both this and `OnExit` can run.
        /// </summary>
        protected override void OnSessionEnding( SessionEndingCancelEventArgs e )
        {
            SystemEvents.PowerModeChanged -= OnPowerModeChanged;
            SystemEvents.SessionSwitch -= OnSessionSwitch;
            base.OnSessionEnding( e );
        }

        protected override void OnExit( ExitEventArgs e )
        {
            SystemEvents.PowerModeChanged -= OnPowerModeChanged;
            SystemEvents.SessionSwitch -= OnSessionSwitch;
            base.OnExit( e );
        }

        /// <summary>
        /// Lock or console disconnect suppresses SMS notification. Unlock or console connect
        /// re-enables it, then on a worker thread raises a synthetic "SynchronizeSmsNotification"
        /// event through the normal dispatcher. That event shows the notification if unacknowledged
        /// SMS arrived meanwhile. The remaining reasons are ignored.
        /// </summary>
        private void OnSessionSwitch( object sender, SessionSwitchEventArgs e )
        {
            MbmFramework.Debug.Log( Severity.Trace, "Session switch. Reason: {0}", e.Reason );
            switch (e.Reason)
            {
                case SessionSwitchReason.ConsoleDisconnect:
                case SessionSwitchReason.SessionLock:
                    mModel.SmsNotification.Disable();                    
                    break;
                case SessionSwitchReason.ConsoleConnect:
                case SessionSwitchReason.SessionUnlock:
                    mModel.SmsNotification.Enable();
                    // Runs off the session-switch callback thread.
                    // `HandleSynchronizeSmsNotification` marshals the window work back to the main
                    // thread itself. The event parameter is null, which that handler ignores.
                    MbmFramework.Thread.ExecuteOnNewThread( "SessionUnlock_SmsNotificationSynch", () => OnModelEvent( this, new ModelEventArgs( "SynchronizeSmsNotification" ) ) );
                    break;
                case SessionSwitchReason.RemoteConnect:
                case SessionSwitchReason.RemoteDisconnect:
                case SessionSwitchReason.SessionLogon:
                case SessionSwitchReason.SessionLogoff:
                case SessionSwitchReason.SessionRemoteControl:
                    // Return back, no handling of any of these cases. 
                    return;
            }
        }

        /// <summary>
        /// Minimizing hides the window instead of leaving it on the taskbar; it comes back through
        /// the tray double-click, the tray Open item or a "ShowGUI" event.
        /// </summary>
        private void OnMainWindowStateChanged( object sender, EventArgs e )
        {
            if ( mMainWindow.WindowState == WindowState.Minimized )
            {
                mMainWindow.Hide();
            }
        }

        /// <summary>
        /// Statistics polling is wanted while the pointer hovers the tray icon or while the main
        /// window is visible. Leaving the icon therefore stops polling only if the main window is
        /// not visible. Nothing happens when not connected. Exceptions are logged rather than
        /// allowed to escape from the tray icon callback.
        /// </summary>
        private void OnTrayIconMouseOverChanged( Boolean isMouseOver )
        {
            try
            {
                if ( mModel.Connection.Connected )
                {
                    if ( isMouseOver )
                    {
                        mModel.Connection.Statistics.StartStopPollingStatistics( true );
                    }
                    else if ( mMainWindow.Visibility != Visibility.Visible )
                    {
                        mModel.Connection.Statistics.StartStopPollingStatistics( false );
                    }
                }
            }
            catch ( Exception ex )
            {
                MbmFramework.Debug.LogException( ex, "Exception: " );
            }
        }

        private void OnNotifyIconMouseDoubleClick( Object sender, System.Windows.Forms.MouseEventArgs e )
        {
            ShowMainWindow();
        }

        /// <summary>
        /// Dispatches model requests by their message string; unknown strings are only logged as a
        /// warning. The close handlers and the SMS, frequency-band, activation-reminder and
        /// multiple-profiles openers marshal to the main thread. The About, history, settings and
        /// manage-profile openers create WPF windows directly, so those events must arrive on the
        /// UI thread.
        /// </summary>
        private void OnModelEvent( Object sender, ModelEventArgs e)
        {
            switch ( e.Message ) 
            {
                case "OpenMoreHistory":
                    HandleOpenMoreHistory();
                    break;
                case "OpenAbout":
                    HandleOpenAbout( mMainWindow );
                    break;
                // Same About dialog, but owned by the activation reminder so it opens over that
                // window instead of the main window.
                case "OpenAboutFromActivationReminder":
                    HandleOpenAbout( mActivationReminderWindow );
                    break;
                case "Exit":
                    HandleExit();
                    break;
                case "OpenAdvanceSettings":
                    HandleOpenAdvanceSettings();
                    break;
                case "CloseAllDialogWindows":
                    HandleCloseAllDialogWindows();
                    break;
                case "CloseAboutDialogWindow":
                    HandleCloseAboutDialogWindow();
                    break;
                case "CopyAboutWindowToClipboard":
                    HandleCopyAboutWindowToClipboard();
                    break;
                case "CloseDialogWindow":
                    HandleCloseDialogWindow();
                    break;
                case "OpenActivationReminderWindow":
                    HandleOpenActivationReminderWindow();
                    break;
                case "CloseActivationReminderWindow":
                    HandleCloseActivationReminderWindow();
                    break;
                case "OpenFrequencyBandWindow":
                    HandleOpenFrequencyBandWindow();
                    break;
                case "CloseFrequencyBandWindow":
                    HandleCloseFrequencyBandWindow();
                    break;
                case "OpenMultipleProfilesWindow":
                    HandleOpenMultipleProfilesWindow();
                    break;
                case "CloseMultipleProfilesWindow":
                    HandleCloseMultipleProfilesWindow();
                    break;
                case "OpenManageProfileWindow":
                    HandleOpenManageProfileWindow();
                    break;
                case "CloseManageProfileWindow":
                    HandleCloseManageProfileWindow();
                    break;
                case "ShowGUI":
                    HandleShowGUI();
                    break;
                case "ShowClassZeroSms":
                    // The raw event parameter is passed through unchanged to the presentation
                    // layer.
                    MbmPresentation.UserMessage.ShowClassZeroSms( e.Param );
                    break;
                case "SynchronizeSmsNotification":
                    HandleSynchronizeSmsNotification( e.Param );
                    break;
                case "CloseSmsNotification":
                    HandleCloseSmsNotification();
                    break;
                case "Dispose":
                    // Same teardown as "Exit": hides the tray icon and shuts the application down.
                    Dispose();
                    break;
                default:
                    MbmFramework.Debug.Log( Severity.Warning, "No handler found: {0}", e.Message );
                    break;
            }
        }

        /// <summary>
        /// Produces a plain-text copy of the About information, and only while the About dialog is
        /// open. The text has four blocks separated by blank lines: module, software, subscriber
        /// and numbers, each line being a localized label, a space and the value, ended with CRLF.
        /// The IMEI and IMSI lines are included only when the IMSI converter reports the IMSI as
        /// available.
        /// </summary>
        private void HandleCopyAboutWindowToClipboard()
        {
            if (mIsShowingAboutWindow)
            {
                StringBuilder clipboardText = new StringBuilder();
                // The same converter the About view uses for visibility, switched to return a
                // bool, so the copied text shows the identifier lines under the same condition as
                // the window.
                IMSIToVisibility imsiConverter = new IMSIToVisibility { ResultAsBool = true };
                bool imsiAvailable = (bool)imsiConverter.Convert(mModel.SIM.IMSI, null, null, null);

                // Formats the software and driver versions with the `WmStatus` format; the
                // converter's culture and parameter arguments other than the format are left null.
                ProductVersionStringParser pvStringParser = new ProductVersionStringParser();
                string mbmVersion = (string)pvStringParser.Convert(mModel.MbmSystem.Version, null, ProductVersionFormat.WmStatus, null);
                string driverVersion = (string)pvStringParser.Convert(mModel.Device.DriverPackageVersion, null, ProductVersionFormat.WmStatus, null);

                // Add module information
                clipboardText.Append(mModel.Message.MobileBroadbandModule + "\r\n");
                clipboardText.Append(mModel.Message.VersionModemModel + " " + mModel.Device.Model + "\r\n");
                clipboardText.Append(mModel.Message.VersionModemVersion + " " + mModel.Device.Version + "\r\n");
                clipboardText.Append(mModel.Message.VersionCustProduct + " " + mModel.Device.FirmwareCustomization + "\r\n");
                if (imsiAvailable)
                    clipboardText.Append(mModel.Message.VersionIMEI + " " + mModel.Device.SerialNumber + "\r\n");
                clipboardText.Append(mModel.Message.VersionFWVersion + " " + mModel.Device.FirmwareVersion + "\r\n\r\n");

                // Add software products information
                clipboardText.Append(mModel.Message.VersionSWProduct + "\r\n");
                clipboardText.Append(mModel.Message.Program + " " + mbmVersion + "\r\n");
                clipboardText.Append(mModel.Message.VersionHeaderDrivers + " " + driverVersion + "\r\n\r\n");

                // Add subscriber information
                clipboardText.Append(mModel.Message.VersionHeaderSubscriber + "\r\n");
                if (imsiAvailable)
                    clipboardText.Append(mModel.Message.VersionIMSI + " " + mModel.SIM.IMSI + "\r\n");

                clipboardText.Append(mModel.Message.VersionICCID + " " + mModel.SIM.ICCID + "\r\n\r\n");

                // Add subscriber numbers
                clipboardText.Append(mModel.Message.VersionHeaderNumbers + "\r\n");
                clipboardText.Append(mModel.Message.VersionVoiceNumber + " " + mModel.SIM.PhoneNumber + "\r\n");
                clipboardText.Append(mModel.Message.VersionSmsSC + " " + mModel.SIM.ServiceCenter + "\r\n\r\n");

                // Clipboard access can throw when another process holds the clipboard open; the
                // failure is logged and the copy is simply skipped.
                try
                {
                    Clipboard.Clear();
                    // The second argument `true` asks Windows to keep the data on the clipboard
                    // after this application exits.
                    Clipboard.SetDataObject(clipboardText.ToString(), true);
                }
                catch (Exception ex)
                {
                    MbmFramework.Debug.LogException(ex, "Error when tried to opened Clipboard.");
                }
            }
        }

        /// <summary>
        /// Runs on the main thread because it touches the window. The routed handler is removed
        /// before `Close` so no click is processed during teardown. The field is then set to null
        /// so the next `SmsNotification` call builds a new window. A new `RoutedEventHandler`
        /// instance still matches the one added, because delegate equality compares target and
        /// method.
        /// </summary>
        private void HandleCloseSmsNotification()
        {
            MbmFramework.Thread.ExecuteOnMainThread(() =>
            {
                if (mSmsNotifcationWindow != null)
                {
                    mSmsNotifcationWindow.RemoveHandler(SmsNotificationControl.MessageClickedEvent, new RoutedEventHandler(OnSmsNotificationMessageClicked));
                    mSmsNotifcationWindow.Close();
                    mSmsNotifcationWindow = null;
                }
            });
        }
        /// <summary>
        /// Only shows the notification when it is enabled and at least one SMS is unacknowledged;
        /// the parameter is not used.
        /// </summary>
        private void HandleSynchronizeSmsNotification(Object p)
        {
            if (mModel.SmsNotification.IsEnabled() && mModel.SmsNotification.HasUnacknowledgedSMS())
            {
                MbmFramework.Thread.ExecuteOnMainThread( SmsNotification);
            }
        }

        private void HandleShowGUI()
        {
            ShowMainWindow();
        }

        /// <summary>
        /// `Close` ends the `ShowDialog` call in `OpenMultipleProfiles`, which then clears the
        /// field and the open flag. The null check runs on the main thread at execution time, so a
        /// window already gone is skipped.
        /// </summary>
        void HandleCloseMultipleProfilesWindow()
        {
            MbmFramework.Thread.ExecuteOnMainThread(() =>
            {
                if (mMultipleProfilesWindow != null)
                {
                    mMultipleProfilesWindow.Close();
                }
            });
        }

        /// <summary>
        /// The flag is set inside `OpenMultipleProfiles`, which runs on the main thread, and stays
        /// set until its `ShowDialog` returns.
        /// </summary>
        void HandleOpenMultipleProfilesWindow()
        {
            // When MutipleProfileWindow is already open when ( OpenMultipleProfilesWindow event comes from Enumerate thread ), then ignore it
            if ( mIsMultipleProfilesWindowOpen )
            {
                return;
            }
            MbmFramework.Thread.ExecuteOnMainThread( OpenMultipleProfiles );
        }

        private void OnHelpPressedMultipleProfilesWindowHandler( object sender, ExecutedRoutedEventArgs e )
        {
            mModel.MbmSystem.Execute( "ShowHelp_WmMultipleProfiles" );
        }

        /// <summary>
        /// Closing the window triggers `OnFrequencyBandWindowClosing` and ends `ShowDialog` in
        /// `OpenFrequencyBand`, where the field is cleared.
        /// </summary>
        void HandleCloseFrequencyBandWindow()
        {
            MbmFramework.Thread.ExecuteOnMainThread(() =>
            {
                if (mFrequencyBandWindow != null)
                {
                    mFrequencyBandWindow.Close();
                }
            });
        }

        void HandleOpenFrequencyBandWindow()
        {
            // Queued on the main thread because `OpenFrequencyBand` creates and shows a WPF
            // window.
            MbmFramework.Thread.ExecuteOnMainThread( OpenFrequencyBand);
        }
        
        /// <summary>
        /// Runs on every close, from the window itself or from "CloseFrequencyBandWindow", and
        /// always sends "Cancel" to the frequency band model.
        /// </summary>
        private void OnFrequencyBandWindowClosing(Object sender, CancelEventArgs e)
        {
            mModel.FrequencyBand.Execute("Cancel");
        }

        private void OnHelpPressedFrequencyBandWindowHandler( object sender, ExecutedRoutedEventArgs e )
        {
            mModel.MbmSystem.Execute( "ShowHelp_WmFrequencyBand" );    
        }

        /// <summary>
        /// The window's `Closed` event, handled by `OnActivationReminderClosed`, does the cleanup
        /// after this `Close`.
        /// </summary>
        void HandleCloseActivationReminderWindow()
        {
            MbmFramework.Thread.ExecuteOnMainThread(() =>
            {
                if (mActivationReminderWindow != null)
                {
                    mActivationReminderWindow.Close();
                }
            });
        }

        void HandleOpenActivationReminderWindow()
        {
            MbmFramework.Thread.ExecuteOnMainThread( OpenActivationReminder);
        }

        /// <summary>
        /// Cleanup for the modeless reminder. It refreshes the stored reminder data, drops bindings
        /// and data context, and sets the field to null so `OpenActivationReminder` can show it
        /// again.
        /// </summary>
        private void OnActivationReminderClosed( Object sender, EventArgs e )
        {
            mModel.ActivationReminder.UpdateActivationReminderData();
            mActivationReminderWindow.CommandBindings.Clear();
            mActivationReminderWindow.DataContext = null;
            mActivationReminderWindow = null;
        }

        private void OnHelpPressedActivationReminderHandler( object sender, ExecutedRoutedEventArgs e )
        {
            mModel.MbmSystem.Execute( "ShowHelp_WmActivationReminder" );
        }

        /// <summary>
        /// Closes only the settings dialog. Its `Closing` handler rejects pending changes, and the
        /// cleanup after `ShowDialog` in `HandleOpenAdvanceSettings` clears the field.
        /// </summary>
        void HandleCloseDialogWindow()
        {
            MbmFramework.Thread.ExecuteOnMainThread(() =>
            {
                if (mAdvancedSettingsWindow != null)
                {
                    mAdvancedSettingsWindow.Close();
                }
            });
        }

        /// <summary>
        /// Closes the About and usage-history dialogs, which share the `AboutWindow` type; each
        /// opener clears its own field after `ShowDialog` returns.
        /// </summary>
        void HandleCloseAboutDialogWindow()
        {
            MbmFramework.Thread.ExecuteOnMainThread(() =>
            {
                if (mAboutWindow != null)
                {
                    mAboutWindow.Close();
                }
                if (mConnectionHistoryWindow != null)
                {
                    mConnectionHistoryWindow.Close();
                }
            });
        }

        /// <summary>
        /// Same as the About and history close plus the settings dialog; each window's own open
        /// method cleans up after its `ShowDialog` ends.
        /// </summary>
        void HandleCloseAllDialogWindows()
        {
            MbmFramework.Thread.ExecuteOnMainThread(() =>
            {
                if (mAboutWindow != null)
                {
                    mAboutWindow.Close();
                }
                if (mConnectionHistoryWindow != null)
                {
                    mConnectionHistoryWindow.Close();
                }
                if (mAdvancedSettingsWindow != null)
                {
                    mAdvancedSettingsWindow.Close();
                }
            });
        }

        /// <summary>
        /// Opens the settings dialog modally, always starting on the first tab. While it is open it
        /// is the application's `MainWindow`, and a profile-list double-click opens the
        /// manage-profile dialog on top of it. When `ShowDialog` returns, `MainWindow` goes back to
        /// the main window, handlers and data context are detached and the field is cleared, so
        /// each call builds a new window.
        /// </summary>
        void HandleOpenAdvanceSettings()
        {
            mAdvancedSettingsWindow = new DialogWindow();
            mAdvancedSettingsWindow.Loaded += OnWindowLoadedSetRenderMode;
            mAdvancedSettingsWindow.CommandBindings.Add(new CommandBinding(HelpCommand.HelpPressed,
                                                                           OnHelpPressedSettingsWindowHandler));                       
            mAdvancedSettingsWindow.DataContext = mModel;
            mAdvancedSettingsWindow.Info = new SettingsControl();
            mAdvancedSettingsWindow.Title = mModel.Message.AdvancedSettings;
            mModel.UserState.SelectedSettingsTab = 0;
            mAdvancedSettingsWindow.Closing += OnAdvancedSettingsWindowClosing;
            // Bubbling double-clicks from the profile list inside `SettingsControl` are caught at
            // window level.
            mAdvancedSettingsWindow.AddHandler(ProfileSettingsUserControl.ProfileListDoubleClickEvent, new RoutedEventHandler(OnProfileListDoubleClickEvent));
  
            mAdvancedSettingsWindow.Owner = mMainWindow;
            if (Application.Current != null)
            {
                Application.Current.MainWindow = mAdvancedSettingsWindow;
            }

            mAdvancedSettingsWindow.ShowDialog();
            if (Application.Current != null)
            {
                Application.Current.MainWindow = mMainWindow;
            }
            mAdvancedSettingsWindow.CommandBindings.Clear();
            mAdvancedSettingsWindow.RemoveHandler(ProfileSettingsUserControl.ProfileListDoubleClickEvent, new RoutedEventHandler(OnProfileListDoubleClickEvent));
            mAdvancedSettingsWindow.DataContext = null;
            mAdvancedSettingsWindow = null;
        }

        private void OnHelpPressedSettingsWindowHandler( object sender, ExecutedRoutedEventArgs e )
        {
            mModel.MbmSystem.Execute( "ShowHelp_WmSettings" );
        }

        /// <summary>
        /// Runs on every close of the settings dialog, whatever triggered it, and calls the Reject
        /// method of each settings area: connection, radio, CASL, auto-connection mode, network
        /// selection, profile and PIN enable. Anything not already applied is discarded. The whole
        /// block is skipped when the connection config is null.
        /// </summary>
        private void OnAdvancedSettingsWindowClosing( object sender, CancelEventArgs e )
        {
            if ( mModel.Connection.Config != null )
            {
                mModel.Connection.Config.RejectConnectionConfig();
                mModel.Connection.Config.RejectRadioConfig();
                mModel.CaslComponent.RejectHpCaslConfig();
                mModel.Connection.Config.RejectAutoConnectionModeConfig();
                mModel.Network.RejectSelection();
                mModel.Profile.RejectChanges();
                mModel.SIM.EnablePin.RejectChanges();
                }
        }
            
        /// <summary>
        /// Exit goes through the same path as the tray menu: hide the tray icon and shut down.
        /// </summary>
        private void HandleExit()
        {
            // Clean up and dispose
            Dispose();
        }
        
        /// <summary>
        /// Modal About dialog at 450 by 430, titled with the version header text. The flag blocks a
        /// second open while one is showing. The owner is set only when one is given. `MainWindow`
        /// is handed back to the owner afterward only when the owner is non-null; otherwise it
        /// keeps pointing at the closed About window.
        /// </summary>
        private void HandleOpenAbout( Window owner )
        {
            if (!mIsShowingAboutWindow)
            {
                mIsShowingAboutWindow = true;
                mAboutWindow = new AboutWindow();
                mAboutWindow.Loaded += OnWindowLoadedSetRenderMode;
                mAboutWindow.CommandBindings.Add(new CommandBinding(HelpCommand.HelpPressed,
                                                                    OnHelpPressedAboutWindowHandler));
                mAboutWindow.DataContext = mModel;
                mAboutWindow.Info = new AboutControl();
                mAboutWindow.Height = 450;
                mAboutWindow.Width = 430;
                mAboutWindow.Title = mModel.Message.SettingsHeaderVersion;
                if (owner != null)
                {
                    mAboutWindow.Owner = owner;
                }

                if (Application.Current != null)
                {
                    Application.Current.MainWindow = mAboutWindow;
                }

                mAboutWindow.ShowDialog();
                if (Application.Current != null && owner != null)
                {
                    Application.Current.MainWindow = owner;
                }
                // Cleared before the field teardown, which also disables
                // `HandleCopyAboutWindowToClipboard` again.
                mIsShowingAboutWindow = false;
            
                mAboutWindow.CommandBindings.Clear();
                mAboutWindow.DataContext = null;
                mAboutWindow = null;
            }
        }

        private void HandleOpenAbout()
        {
            HandleOpenAbout(mMainWindow);
        }

        private void OnHelpPressedAboutWindowHandler( object sender, ExecutedRoutedEventArgs e )
        {
            mModel.MbmSystem.Execute( "ShowHelp_WmAbout" );
        }

        /// <summary>
        /// Opens the manage-profile dialog modally. Its owner ends up as the main window, because
        /// the later assignment overrides the settings window. When it returns, `MainWindow` is set
        /// to the settings dialog it was opened from. The handler is kept in a local variable so
        /// the exact same delegate is removed afterward. The `Closed` handler rejects unsaved
        /// manage-profile edits.
        /// </summary>
        private void HandleOpenManageProfileWindow()
        {
            mManageProfileWindow = new ManageProfileWindow();
            mManageProfileWindow.Owner = mAdvancedSettingsWindow;
            mManageProfileWindow.DataContext = mModel;
            mManageProfileWindow.CommandBindings.Add(new CommandBinding(HelpCommand.HelpPressed,
                                                                        OnHelpPressedHandler));
            EventHandler handlerVariable = OnManageProfileWindowClosed;
            mManageProfileWindow.Closed += handlerVariable;
            mManageProfileWindow.Owner = mMainWindow;
            Application.Current.MainWindow = mManageProfileWindow;

            mManageProfileWindow.ShowDialog();
            if (Application.Current != null)
            {
                Application.Current.MainWindow = mAdvancedSettingsWindow;
            }
            mManageProfileWindow.Closed -= handlerVariable;
            mManageProfileWindow.CommandBindings.Clear();
            mManageProfileWindow.DataContext = null;
            mManageProfileWindow = null;
        }

        void HandleCloseManageProfileWindow()
        {
            MbmFramework.Thread.ExecuteOnMainThread(() =>
            {
                if (mManageProfileWindow != null)
                {
                    mManageProfileWindow.Close();
                }
            });
        }

        /// <summary>
        /// Fires on any close of the manage-profile dialog, so edits must be accepted by the model
        /// before closing to be kept.
        /// </summary>
        private void OnManageProfileWindowClosed(Object sender, EventArgs e)
        {
            mModel.Profile.RejectManageProfileChanges();
        }

        /// <summary>
        /// Modal usage-statistics dialog built on the `AboutWindow` host with a `UsageControl`
        /// body, 255 by 430, owned by the main window. The field is cleared after `ShowDialog`
        /// returns, so each request builds a new window.
        /// </summary>
        private void HandleOpenMoreHistory()
        {
            mConnectionHistoryWindow = new AboutWindow();
            mConnectionHistoryWindow.Loaded += OnWindowLoadedSetRenderMode;
            mConnectionHistoryWindow.CommandBindings.Add(new CommandBinding(HelpCommand.HelpPressed,
                                                                            OnHelpPressedHistoryWindowHandler));
            mConnectionHistoryWindow.DataContext = mModel;
            mConnectionHistoryWindow.Info = new UsageControl();
            mConnectionHistoryWindow.Height = 255;
            mConnectionHistoryWindow.Width = 430;
            mConnectionHistoryWindow.Title = MbmPresentation.MbmMessage.ModemMessage.WindowTitleUsageStatistics;
            mConnectionHistoryWindow.Owner = mMainWindow;
            if (Application.Current != null)
            {
                Application.Current.MainWindow = mConnectionHistoryWindow;
            }

            mConnectionHistoryWindow.ShowDialog();
            if (Application.Current != null)
            {
                Application.Current.MainWindow = mMainWindow;
            }
            mConnectionHistoryWindow.CommandBindings.Clear();
            mConnectionHistoryWindow.DataContext = null;
            mConnectionHistoryWindow = null;
        }

        private void OnHelpPressedHistoryWindowHandler( object sender, ExecutedRoutedEventArgs e )
        {
            mModel.MbmSystem.Execute( "ShowHelp_WmHistory" );
        }
        
        private void OnMainWindowClosing( Object sender, CancelEventArgs e )
        {
            // To avoid having XAML code behind the OnClose is cancelled an 
            // explit hide is made. 
           e.Cancel = true;
            
            // The question is queued as a 400 by 200 yes/no message box tagged with the exit
            // dialog identifier, and the main window is hidden in the same step whatever the
            // answer.
            MbmFramework.Thread.ExecuteOnMainThread(() =>{
                MbmPresentation.UserMessage.Show( MbmPresentation.MbmMessage.ModemMessage.MessageBoxCloseWMText, MbmPresentation.MbmMessage.ModemMessage.MessageBoxCloseWMHeader, MbmMessageBoxButton.YesNo, MbmMessageBoxImage.Question, 400, 200, MbmDialogIdentifier.ExitWirelessManagerDialog );
                mMainWindow.Hide();
            }); 
        }

        private void OnExitMenuItemClick( Object sender, EventArgs e )
        {
            Dispose();
        }

        private void OnOpenWmMenuItemClick( Object sender, EventArgs e )
        {
            ShowMainWindow();
        }

        /// <summary>
        /// The model decides between connecting and disconnecting; the item's text, set in
        /// `UpdateTrayContextMenu`, reflects which one applies.
        /// </summary>
        private void OnConnectionMenuItemClick( Object sender, EventArgs e )
        {
            mModel.Connection.ToggleConnection();
        }        

        /// <summary>
        /// Sets the configured radio state to the opposite of the device's current state, then
        /// applies it. Device radio on leads to off, and off leads to on.
        /// </summary>
        private void OnRadioMenuItemClick( Object sender, EventArgs e )
        {            
            if ( !mModel.Device.IsRadioOn )
            {
                mModel.Connection.Config.IsRadioStateOn = true;
                mModel.Connection.Config.ApplyRadioConfig();
            }
            else
            {
                mModel.Connection.Config.IsRadioStateOn = false;
                mModel.Connection.Config.ApplyRadioConfig();
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// In unblock mode the stored result is returned and no message loop starts. If the model
        /// says the application should not start, 0 is returned and the tray icon is never shown.
        /// Otherwise the tray icon is made visible, the main window is shown if "showgui" was
        /// given, and the base `Run` blocks until shutdown and returns its exit code.
        /// </summary>
        public int Run()
        {
            if (mApplicationMode == ApplicationMode.UnblockPuk)
            {
                return mUnblockResult;
            }

            if (!mModel.CheckIfTheApplicationShouldStart())
            {
                return 0;
            }
            mTrayIcon.NotifyIcon.Visible = true;

            // Start up with GUI the this is requested in the parameters
            if ( mStartUpWithGuiVisible )
            {
                ShowMainWindow();
            }

            return Run(mModel);
        }

        /// <summary>
        /// The tray icon is hidden before shutdown so it does not linger in the notification area
        /// after the process ends.
        /// </summary>
        public void Dispose()
        {    
            // Hide the tray icon
            mTrayIcon.NotifyIcon.Visible = false;

            Shutdown();
        }

        private void InitializeApplication()
        {
        }

        /// <summary>
        /// The device and connection each feed two handlers, one for the context menu and one for
        /// the icon. The SIM only affects the icon. Config and network changes only switch menu
        /// items on or off.
        /// </summary>
        private void InitializeModel()
        {
            // Create instances
            mModel = ModelFactory.GetInstance<IWirelessManagerModel>();
            mModel.ModelEvent += OnModelEvent;

            // Listen to Connect, module state of changes to update trayicon.
            mModel.Device.PropertyChanged += HandleTrayContextMenuUpdateChanged;
            mModel.Connection.PropertyChanged += HandleTrayContextMenuUpdateChanged;
            mModel.Device.PropertyChanged += HandleTrayIconUpdateChanged;
            mModel.Connection.PropertyChanged += HandleTrayIconUpdateChanged;
            mModel.SIM.PropertyChanged += HandleTrayIconUpdateChanged;

            mModel.Connection.Config.PropertyChanged += ConnectionConfigPropertyChanged;
            mModel.Network.PropertyChanged += NetworkPropertyChanged;
        }

        /// <summary>
        /// Theme resources are assigned first so every window created afterward resolves its styles
        /// from them. The initial menu rebuild uses `SimError`, which shows only the Open and Exit
        /// items, until the first device or connection change. This application is itself the WPF
        /// `Application`, so `Application.Current.MainWindow` is set to the main window at the end.
        /// </summary>
        private void InitializeGuiElements()
        {
            // Set the windows theme resources
            Resources = mModel.Style.GetGlobalResources();

            // Create MainWindow
            mMainWindow = new MainWindow();
            mMainWindow.DataContext = mModel;
            mMainWindow.CommandBindings.Add( new CommandBinding( HelpCommand.HelpPressed, OnHelpPressedHandler ) );
            mMainWindow.Closing += OnMainWindowClosing;
            mMainWindow.StateChanged += OnMainWindowStateChanged;
            mMainWindow.Loaded += OnWindowLoadedSetRenderMode;
            // Bubbling notifications from the PIN entry control let the main window be brought
            // forward when the PIN box appears.
            mMainWindow.AddHandler(SimLoginControl.PinBoxIsVisibleChangedEvent, new RoutedEventHandler(OnPinBoxIsVisibleChangedEvent));

            // Create popup window
            mPopupWindow = new StatusWindow();
            mPopupWindow.Loaded += OnWindowLoadedSetRenderMode;
            mPopupWindow.DataContext = mModel;

            // Create a basic context menus for the proces icon.
            mOpenWMContextMenuItem = new MenuItem
            {
                Text = MbmPresentation.MbmMessage.ModemMessage.ContextMenuOpenWM + " " + MbmPresentation.Customization.Modem.WMApplicationTitle,
                Index = 0
            };
            mOpenWMContextMenuItem.Click += OnOpenWmMenuItemClick;

            mConnectionContextMenuItem = new MenuItem( );            
            mConnectionContextMenuItem.Click += OnConnectionMenuItemClick;
            mRadioContextMenuItem = new MenuItem( );            
            mRadioContextMenuItem.Click += OnRadioMenuItemClick;

            mExitContextMenuItem = new MenuItem
            {
                Text = MbmPresentation.MbmMessage.ModemMessage.ContextMenuExitWM + " " + MbmPresentation.Customization.Modem.WMApplicationTitle ,
                Index = 4
            };
            mExitContextMenuItem.Click += OnExitMenuItemClick;

            // Add the icon
            mContextMenu = new ContextMenu();            
            mContextMenu.MenuItems.Add(mOpenWMContextMenuItem);
            mContextMenu.MenuItems.Add(mExitContextMenuItem);

            // Create the common NotifyIcon for all applications
            mTrayIcon = new TrayIcon( mPopupWindow, Dispatcher );
            mTrayIcon.NotifyIcon.Icon = MbmPresentation.Customization.Modem.IconInit;
            mTrayIcon.NotifyIcon.ContextMenu = mContextMenu;

            // Listen to the Tray icon mouse events.
            mTrayIcon.NotifyIcon.MouseDoubleClick += OnNotifyIconMouseDoubleClick;
            mTrayIcon.MouseOverChanged += OnTrayIconMouseOverChanged;

            // The same init icon is assigned again after the menu rebuild, so the tray starts in
            // the init look until `HandleTrayIconUpdateChanged` runs.
            UpdateTrayContextMenu(TrayContextMenuState.SimError);
            mTrayIcon.NotifyIcon.Icon = MbmPresentation.Customization.Modem.IconInit;

            SystemEvents.PowerModeChanged += OnPowerModeChanged;
            SystemEvents.SessionSwitch += OnSessionSwitch;

            // The main window is to be the application main window. It's response for shut down of 
            // the mbm host.
            Application.Current.MainWindow = mMainWindow;
        }

        /// <summary>
        /// The connection item is disabled while the radio technology has recently changed or a
        /// radio config is being applied; the radio item only while applying. For example, RAT
        /// recently changed and not applying gives connection disabled and radio enabled.
        /// `NetworkPropertyChanged` writes the same two flags, so the handler that runs last
        /// decides them.
        /// </summary>
        private void ConnectionConfigPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("IsRatRecentlyChanged") || e.PropertyName.Equals("IsApplyingRadioConfig"))
            {
                Boolean isApplingRadioConfig = mModel.Connection.Config.IsApplyingRadioConfig;
                mConnectionContextMenuItem.Enabled = !(mModel.Connection.Config.IsRatRecentlyChanged || isApplingRadioConfig);
                mRadioContextMenuItem.Enabled = !isApplingRadioConfig;
            }
        }

        /// <summary>
        /// Both the connection and the radio items are disabled while the network list is being
        /// refreshed, and enabled again when it finishes.
        /// </summary>
        private void NetworkPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("IsUpdatingNetworkList"))
            {
                mConnectionContextMenuItem.Enabled = !mModel.Network.IsUpdatingNetworkList;
                mRadioContextMenuItem.Enabled = !mModel.Network.IsUpdatingNetworkList;
            }
        }

        /// <summary>
        /// When the double-clicked item is a `CustomProfile`, ID 0 or any ID at or above
        /// `ImportedProfileStartID` opens the dialog in edit mode, and IDs in between open it in
        /// the activated mode. For any other source the window mode is left as it was. The selected
        /// profile is copied from the list in every case, then the modal dialog opens and blocks
        /// until closed.
        /// </summary>
        private void OnProfileListDoubleClickEvent(object sender, RoutedEventArgs e)
        {
            CustomProfile profile = e.OriginalSource as CustomProfile;
            if (profile != null)
            {
                if (profile.ID == 0 || profile.ID >= MbmFramework.Profile.ImportedProfileStartID )
                {
                    mModel.Profile.ManageProfileWindowTitle = ProfileWindowModeType.EditProfile;
                }
                else
                {
                    mModel.Profile.ManageProfileWindowTitle = ProfileWindowModeType.Activated;
                }
            }
            mModel.Profile.SelectedProfileInProfileList = mModel.Profile.ProfileList.SelectedProfile;
            HandleOpenManageProfileWindow();                        
        }

        /// <summary>
        /// Shows and activates the main window on the main thread. The PIN box gets focus only when
        /// activation succeeded and the event really came from a `PasswordBox`.
        /// </summary>
        private void OnPinBoxIsVisibleChangedEvent(object sender, RoutedEventArgs routedEventArgs)
        {
            MbmFramework.Thread.ExecuteOnMainThread(() =>
                                                        {
                                                            if (ShowMainWindow())
                                                            {
                                                                PasswordBox pinBox = routedEventArgs.OriginalSource as PasswordBox;
                                                                if (pinBox != null)
                                                                {
                                                                    pinBox.Focus();
                                                                }
                                                            }
                                                        });
        }

        /// <summary>
        /// If the SMS utility is already running, it is signalled to show the message by ID.
        /// Otherwise it is started with the argument " ShowSMS " followed by the ID, so ID 7 gives
        /// " ShowSMS 7". Start failures are logged. The `using` block disposes only the local
        /// `Process` object, not the started process.
        /// </summary>
        private void OnSmsNotificationMessageClicked( Object sender, RoutedEventArgs e )
        {
            SmsNotificationMessage smsMessage = e.OriginalSource as SmsNotificationMessage;
            if (smsMessage == null) return;
        
            if ( MbmFramework.Process.IsProcessAlreadyStarted(MbmProcesses.SmsUtility))
            {
                InterProcessEvent.TriggerShowSms( smsMessage.ID );
            }
            else
            {
                try
                {
                    using (Process process = new Process())
                    {
                        ProcessStartInfo processStartInfo = new ProcessStartInfo();

                        const string viewsmsarg = " ShowSMS ";
                        processStartInfo.FileName = MbmFramework.FileSystem.ApplicationPath + "SmsUtility";
                        processStartInfo.Arguments = viewsmsarg + smsMessage.ID;
                        process.StartInfo = processStartInfo;
                        process.Start();
                    }
                }
                catch (Exception ex)
                {
                    MbmFramework.Debug.Log(Severity.Error, "Error starting process. {0}", ex.Message);
                }
            }
        }

        /// <summary>
        /// On resume, SMS notification is re-enabled and the status popup is closed and replaced
        /// with a new `StatusWindow` registered with the tray icon. On suspend, notification is
        /// disabled and message boxes marked for standby are closed. Other power modes are ignored.
        /// </summary>
        void OnPowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            if (e.Mode == PowerModes.Resume)
            {
                mModel.SmsNotification.Enable();

                // Replace tray icon status popup with a new one
                if (mPopupWindow != null)
                {
                    mPopupWindow.Close();
                    mPopupWindow = null;
                }

                mPopupWindow = new StatusWindow();                    
                mPopupWindow.Loaded += OnWindowLoadedSetRenderMode;
                mPopupWindow.DataContext = mModel;
                mTrayIcon.SetNewStatusWindow(mPopupWindow);

            }
            else if ( e.Mode == PowerModes.Suspend )
            {
                mModel.SmsNotification.Disable();

                MbmPresentation.UserMessage.CloseMessageBoxes(CloseMessageBoxOnEvent.StandbyMode);
            }
        }

        private void OnHelpPressedHandler( object sender, ExecutedRoutedEventArgs e )
        {
            mModel.MbmSystem.Execute( "ShowHelp_WirelessManager" );
        }

        #region Show/hide tray icon tooltip

        /// <summary>
        /// Returns the result of `Activate`: true when the window became the foreground window.
        /// Callers such as the PIN focus handler rely on that.
        /// </summary>
        private Boolean ShowMainWindow()
        {
            mMainWindow.Show();
            return mMainWindow.Activate();
        }

        #endregion

        /// <summary>
        /// Reacts only to the module state, connection state and radio flag. Module state Ok picks
        /// a state from the connection: connected, not connected, or anything else. A module state
        /// whose numeric value is above `SimRequiered` picks the radio on or off state. Everything
        /// below, including `SimRequiered` itself, counts as a SIM error.
        /// </summary>
        private void HandleTrayContextMenuUpdateChanged(object sender, PropertyChangedEventArgs e)
        {
            lock (mHandleTrayChangeLock)
            {   
                if (!e.PropertyName.Equals("ModuleState") && !e.PropertyName.Equals("ConnectionState") && !e.PropertyName.Equals("IsRadioOn"))
                {
                    return;
                }

                TrayContextMenuState contextMenuState;
                if (mModel.Device.ModuleState == ModuleState.Ok)
                {
                    switch(mModel.Connection.ConnectionState)
                    {
                        case MBM.ConnectionState.Connected:
                            contextMenuState = TrayContextMenuState.ConnectionStateConnected;
                            break;
                        case MBM.ConnectionState.NotConnected:
                            contextMenuState = TrayContextMenuState.ConnectionStateDisconnected;
                            break;
                        default:
                            contextMenuState = TrayContextMenuState.ConnectionStateOther;
                            break;
                    }
                }
                else if ((Int32)mModel.Device.ModuleState > (Int32)ModuleState.SimRequiered)
                {
                    if (mModel.Device.IsRadioOn)
                    {
                        contextMenuState = TrayContextMenuState.RadioStateRadioOn;
                    }
                    else
                    {
                        contextMenuState = TrayContextMenuState.RadioStateRadioOff;
                    }
                }
                else
                {
                    contextMenuState = TrayContextMenuState.SimError;
                }

                this.UpdateTrayContextMenu(contextMenuState);
            }
        }

        /// <summary>
        /// Rebuilds the menu from scratch: Open always comes first and Exit always last. The
        /// connection item is added in the connected, disconnected and other states, with
        /// Disconnect, Connect or Cancel text. The radio item is added only when radio settings are
        /// enabled by customization, and reads "turn on" only in the radio-off state. A SIM error
        /// leaves just Open and Exit.
        /// </summary>
        private void UpdateTrayContextMenu(TrayContextMenuState t)
        {
            mContextMenu.MenuItems.Clear();
            mContextMenu.MenuItems.Add(mOpenWMContextMenuItem);

            switch (t)
            {
                case TrayContextMenuState.RadioStateRadioOff:
                    if ( MbmPresentation.Customization.Modem.WMFunctionShowRadioSetting )
                    {
                        mRadioContextMenuItem.Text = mModel.Message.ContextMenuTurnOnRadio;
                        mContextMenu.MenuItems.Add( mRadioContextMenuItem );
                    }
                    break;
                case TrayContextMenuState.RadioStateRadioOn:
                    if ( MbmPresentation.Customization.Modem.WMFunctionShowRadioSetting )
                    {
                        mRadioContextMenuItem.Text = mModel.Message.ContextMenuTurnOffRadio;
                        mContextMenu.MenuItems.Add( mRadioContextMenuItem );
                    }
                    break;
                case TrayContextMenuState.ConnectionStateDisconnected:
                    mConnectionContextMenuItem.Text = mModel.Message.ConnectionButtonTextConnect;
                    mContextMenu.MenuItems.Add(mConnectionContextMenuItem);
                    if ( MbmPresentation.Customization.Modem.WMFunctionShowRadioSetting )
                    {
                        mRadioContextMenuItem.Text = mModel.Message.ContextMenuTurnOffRadio;
                        mContextMenu.MenuItems.Add( mRadioContextMenuItem );
                    }
                    break;
                case TrayContextMenuState.ConnectionStateConnected:
                    mConnectionContextMenuItem.Text = mModel.Message.ConnectionButtonTextDisconnect;
                    mContextMenu.MenuItems.Add( mConnectionContextMenuItem );
                    if ( MbmPresentation.Customization.Modem.WMFunctionShowRadioSetting )
                    {
                        mRadioContextMenuItem.Text = mModel.Message.ContextMenuTurnOffRadio;
                        mContextMenu.MenuItems.Add( mRadioContextMenuItem );
                    }
                    break;
                case TrayContextMenuState.ConnectionStateOther:
                    mConnectionContextMenuItem.Text = mModel.Message.Cancel;
                    mContextMenu.MenuItems.Add( mConnectionContextMenuItem );
                    if ( MbmPresentation.Customization.Modem.WMFunctionShowRadioSetting )
                    {
                        mRadioContextMenuItem.Text = mModel.Message.ContextMenuTurnOffRadio;
                        mContextMenu.MenuItems.Add( mRadioContextMenuItem );
                    }
                    break;
                case TrayContextMenuState.SimError:
                    break;
                default:
                    break;
            }

            mContextMenu.MenuItems.Add(mExitContextMenuItem);

            // Reassigns the rebuilt menu to the tray icon.
            mTrayIcon.NotifyIcon.ContextMenu = mContextMenu;
        }

        /// <summary>
        /// Picks the tray icon from the module state, but only for module state, "Connected" and
        /// lock type changes. For a locked or SIM-required module, the SIM lock type decides: test
        /// gives the init icon, the listed network, operator and corporate lock types give the lock
        /// icon, and any other type gives the SIM icon. Ok uses connected or disconnected from the
        /// connection.
        /// </summary>
        private void HandleTrayIconUpdateChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("ModuleState") ||
                e.PropertyName.Equals("Connected") ||
                e.PropertyName.Equals("LockType"))
            {
                Icon icon = null;
                switch (mModel.Device.ModuleState)
                {
                    case ModuleState.ModuleStateWarning:
                        icon = MbmPresentation.Customization.Modem.IconWarning;
                        break;
                    case ModuleState.ModuleStateBoot:
                        icon = MbmPresentation.Customization.Modem.IconInit;
                        break;
                    case ModuleState.ModuleNotFound:
                        icon = MbmPresentation.Customization.Modem.IconModuleNotFound;
                        break;
                    case ModuleState.ModuleNotResponding:
                        icon = MbmPresentation.Customization.Modem.IconModuleNotResponding;
                        break;
                    case ModuleState.SimDisabled:
                        icon = MbmPresentation.Customization.Modem.IconWDisabled;
                        break;
                    case ModuleState.SimLocked:
                    case ModuleState.SimRequiered:
                        switch (mModel.Device.SimLockState)
                        {
                            case LockType.Test:
                                icon = MbmPresentation.Customization.Modem.IconInit;
                                break;
                            case LockType.Corporate:
                            case LockType.CorporateSubset:
                            case LockType.Nck:
                            case LockType.MasterNck:
                            case LockType.OperatorNck:
                            case LockType.OperatorSpnck:
                            case LockType.OperatorSpck:
                            case LockType.OperatorSubnck:
                            case LockType.OperatorServNck:
                            case LockType.CorporateDevice:
                                icon = MbmPresentation.Customization.Modem.IconSimLock;
                                break;
                            default:
                                icon = MbmPresentation.Customization.Modem.IconSim;
                                break;
                        }
                        break;
                    case ModuleState.WaitSimLock:
                        icon = MbmPresentation.Customization.Modem.IconSimLock;
                        break;
                    case ModuleState.InsertCorrectSim:
                        icon = MbmPresentation.Customization.Modem.IconNoRadio;
                        break;
                    case ModuleState.NoRadioCapability:                    
                    case ModuleState.NoService:
                        icon = MbmPresentation.Customization.Modem.IconNoService;
                        break;
                    case ModuleState.NoNetwork:
                        icon = MbmPresentation.Customization.Modem.IconNoService;
                        break;
                    case ModuleState.SimMissing:
                        icon = MbmPresentation.Customization.Modem.IconNoProfile;
                        break;
                    case ModuleState.Ok:
                        if (mModel.Connection.Connected)
                        {
                            icon = MbmPresentation.Customization.Modem.IconConnected;
                        }
                        else
                        {
                            icon = MbmPresentation.Customization.Modem.IconDisonnected;
                        }
                        break;
                    case ModuleState.Present:
                        icon = MbmPresentation.Customization.Modem.IconSim;
                        break;
                }
                mTrayIcon.NotifyIcon.Icon = icon;
            }
        }
        
        /// <summary>
        /// Creates the notification window only once. `Show` followed at once by `Hide` makes WPF
        /// create and lay out the window, so it has a real size before it is placed relative to the
        /// cursor position. Each call then shows the window. It logs only when the window was
        /// hidden beforehand.
        /// </summary>
        private void SmsNotification()
        {
            if (mSmsNotifcationWindow == null)
            {
                // Create a new window
                mSmsNotifcationWindow = new SmsNotificationWindow();
                mSmsNotifcationWindow.Loaded += OnWindowLoadedSetRenderMode;
                mSmsNotifcationWindow.AddHandler(SmsNotificationControl.MessageClickedEvent,
                    new RoutedEventHandler(OnSmsNotificationMessageClicked));
                mSmsNotifcationWindow.DataContext = mModel;

                // Align it to the bottom right corner of the screen
                mSmsNotifcationWindow.ShowInTaskbar = false;
                mSmsNotifcationWindow.Show();
                mSmsNotifcationWindow.Hide();

                Point curPos = default(Point);
                MbmFramework.Native.GetCursorPosFx(ref curPos);
                MbmPresentation.WindowHelper.SetStatusWindowLocation(curPos, mSmsNotifcationWindow);
            }

            // Show if not already visible
            if (!mSmsNotifcationWindow.IsVisible)
            {
                MbmFramework.Debug.Log(Severity.Trace, "Displaying SMS Notification");
            }

            mSmsNotifcationWindow.Show();
        }

        /// <summary>
        /// Runs on the main thread. The open flag stays set for the whole modal session. The main
        /// window is shown first so it can own the dialog; if assigning the owner throws, the
        /// dialog still opens without one. `MainWindow` points at the dialog while open and at the
        /// main window afterward, then fields and the flag are reset.
        /// </summary>
        private void OpenMultipleProfiles()
        {
            mIsMultipleProfilesWindowOpen = true;
            mMultipleProfilesWindow = new MultipleProfilesWindow();
            mMultipleProfilesWindow.Loaded += OnWindowLoadedSetRenderMode;
            mMultipleProfilesWindow.CommandBindings.Add(new CommandBinding(HelpCommand.HelpPressed,
                                                                    OnHelpPressedMultipleProfilesWindowHandler));
            
            mMultipleProfilesWindow.DataContext = mModel;
            try
            {
                mMainWindow.Show();
                mMultipleProfilesWindow.Owner = mMainWindow;
            }
            catch ( Exception e )
            {
                MbmFramework.Debug.Log( Severity.Warning, "Unable to set owner. {0}", e.Message );                
            }
            
            if ( Application.Current != null )
            {
                Application.Current.MainWindow = mMultipleProfilesWindow;
            }

            mMultipleProfilesWindow.ShowDialog();
            if (Application.Current != null)
            {
                Application.Current.MainWindow = mMainWindow;
            }
            mMultipleProfilesWindow.CommandBindings.Clear();
            mMultipleProfilesWindow.DataContext = null;
            mMultipleProfilesWindow = null;
            mIsMultipleProfilesWindowOpen = false;
        }

        /// <summary>
        /// Modal frequency-band dialog owned by the main window. The `Closing` handler sends
        /// "Cancel" to the model on every close. The handler is stored so the same delegate can be
        /// detached after `ShowDialog` returns, together with bindings and data context.
        /// </summary>
        void OpenFrequencyBand()
        {
            mFrequencyBandWindow = new FrequencyBandWindow();
            mFrequencyBandWindow.Loaded += OnWindowLoadedSetRenderMode;
            mFrequencyBandWindow.CommandBindings.Add(new CommandBinding(HelpCommand.HelpPressed,
                                                                        OnHelpPressedFrequencyBandWindowHandler));
            mFrequencyBandWindow.DataContext = mModel;
            CancelEventHandler handlerVariable = OnFrequencyBandWindowClosing;
            mFrequencyBandWindow.Closing += handlerVariable;
            mFrequencyBandWindow.Owner = mMainWindow;
            if (Application.Current != null)
            {
                Application.Current.MainWindow = mFrequencyBandWindow;
            }

            mFrequencyBandWindow.ShowDialog();
            if (Application.Current != null)
            {
                // main window shows frequency band window, so there has to be a main window.
                // setting this to null, could easily cause exceptions elsewhere in the code.
                Application.Current.MainWindow = mAdvancedSettingsWindow;
            }
            mFrequencyBandWindow.CommandBindings.Clear();
            mFrequencyBandWindow.Closing -= handlerVariable;
            mFrequencyBandWindow.DataContext = null;
            mFrequencyBandWindow = null;
        }

        /// <summary>
        /// Shows the reminder modelessly and at most one at a time: a call while one is open only
        /// logs a warning. The body control is chosen from the operator identifier returned by
        /// customization: two identifiers have their own controls and every other value gets the
        /// default control. Cleanup happens in `OnActivationReminderClosed`.
        /// </summary>
        void OpenActivationReminder()
        {
            if (mActivationReminderWindow != null)
            {
                MbmFramework.Debug.Log(Severity.Warning, "Activation reminder already displaying");
                return;
            }

            MbmFramework.Debug.Log(Severity.Trace, "Display Activation reminder");
            mActivationReminderWindow = new ActivationReminderWindow();
            mActivationReminderWindow.Loaded += OnWindowLoadedSetRenderMode;
            mActivationReminderWindow.Closed += OnActivationReminderClosed;
            mActivationReminderWindow.CommandBindings.Add(new CommandBinding(HelpCommand.HelpPressed,
                                                                             OnHelpPressedActivationReminderHandler));
            mActivationReminderWindow.DataContext = mModel;


            switch ( mModel.Customization.GetOperator() )
            {
                case "Galrotro":
                    mActivationReminderWindow.Content = new ActivationReminderGalrotroControl ( );
                    break;
                case "VALDARIX":
                    mActivationReminderWindow.Content = new ActivationReminderIXNOTIAControl();
                    break;
                default:
                    mActivationReminderWindow.Content = new ActivationReminderTorritixControl();
                    break;
            }

            mActivationReminderWindow.Show();
        }
        #endregion
    }
}
