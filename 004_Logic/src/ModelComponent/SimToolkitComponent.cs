/*
 * Presents the modem's SIM toolkit menus to the user interface and sends the user's choices back.
 * A single instance owns a SimToolkitAtHandler, which parses both unsolicited toolkit lines and
 * the reply to a menu query. Its three callbacks publish the resulting menu and titles as
 * properties that raise change notifications. Choosing an item, or issuing a cancel or back
 * command, sends an AT command on a separate thread. A selection also starts a 60 second one-shot
 * timer that cancels and reloads the menu if no toolkit line arrives first. The menu is loaded
 * when the module state rises above Searching and cleared when it falls back to Searching or
 * below.
 */
using System;
using System.Threading;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.Modem;
using System.Timers;

namespace Calvalin.Mbm.ModelComponent
{

    internal class SimToolkitComponent : ModelComponentBase, ISimToolkitComponent
    {
        /// <summary>
        /// Interval of the reset timer in milliseconds, the unit System.Timers.Timer uses.
        /// </summary>
        private const long cResetTimerInterval = 60000; //60s

        private SimToolkitAtHandler mAtHandler;
        /// <summary>
        /// Decides which select command a chosen item sends. A selection only sends anything when
        /// this is Menu or Item, which it becomes once a menu has been received.
        /// </summary>
        private SimToolkitUnsolicitedType mActiveMenuType;
        /// <summary>
        /// Module state seen at the last ModuleState change, used to detect crossings of the
        /// Searching threshold.
        /// </summary>
        private ModuleState mLastKnownModuleState;
        private IWirelessManagerModel mModel = ModelFactory.GetInstance<IWirelessManagerModel>();

        private bool mIsMenuAvailable;
        public bool IsMenuAvailable
        {
            get
            {
                return mIsMenuAvailable;
            }
            set
            {
                mIsMenuAvailable = value;
                FirePropertyChanged("IsMenuAvailable");
            }
        }

        private string mToolkitTitle = "";
        public string ToolkitTitle
        {
            get
            {
                return mToolkitTitle;
            }
            set
            {
                mToolkitTitle = value;
                FirePropertyChanged("ToolkitTitle");
            }
        }

        private string mMenuTitle = "";
        public string MenuTitle
        {
            get
            {
                return mMenuTitle;
            }
            set
            {
                mMenuTitle = value;
                FirePropertyChanged("MenuTitle");
            }
        }

        private System.Collections.Generic.List<ToolkitMenuItem> mMenu;
        public System.Collections.Generic.List<ToolkitMenuItem> Menu
        {
            get
            {
                return mMenu;
            }
            set
            {
                mMenu = value;
                FirePropertyChanged("Menu");
            }
        }

        private ToolkitMenuItem mSelectedItem;
        public ToolkitMenuItem SelectedItem
        {
            get
            {
                return mSelectedItem;
            }
            set
            {
                mSelectedItem = value;
                FirePropertyChanged("SelectedItem");
                // Setting a non-null item sends the selection to the modem at once; setting null
                // only clears the property.
                if (mSelectedItem != null)
                    HandleMenueSelection(mSelectedItem.Id);
            }
        }

        private IDeviceComponent Device
        {
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }

        private IModemUserStateComponent UserState
        {
            get { return ModelComponentFactory.GetInstance<IModemUserStateComponent>(); }
        }

        private IWMCustomization Customization
        {
            get { return Calvalin.Mbm.MbmPresentation.Customization.Modem; }
        }

        /// <summary>
        /// Created on first access, without locking.
        /// </summary>
        private static SimToolkitComponent mInstance;
        public static SimToolkitComponent Instance
        {
            get
            {
                if (mInstance == null)
                    mInstance = new SimToolkitComponent();
                return mInstance;
            }
        }

        private SimToolkitComponent()
        {
            mAtHandler = new SimToolkitAtHandler();
            // Every callback stops the reset timer first, since a reply ends the pending request.
            // A main menu sets the toolkit title, clears the submenu title and marks the menu
            // available.
            mAtHandler.MenuRecived = (title, menu) =>
            {
                StopResetTimer();
                MbmFramework.Debug.Log(Severity.Debug, "MenuRecived");
                Menu = menu;
                ToolkitTitle = title;
                MenuTitle = string.Empty;
                mActiveMenuType = SimToolkitUnsolicitedType.Menu;
                IsMenuAvailable = true;
            };
            // An item menu replaces the rows and sets the submenu title but leaves the toolkit
            // title and IsMenuAvailable alone.
            mAtHandler.ItemMenuRecived = (title, menu) =>
            {
                StopResetTimer();
                MbmFramework.Debug.Log(Severity.Debug, "ItemMenuRecived");
                Menu = menu;
                MenuTitle = title;
                mActiveMenuType = SimToolkitUnsolicitedType.Item;
            };
            // The message is shown to the user, and the modem is then answered with the item
            // response command for id 0.
            mAtHandler.DisplayRecived = (title) =>
            {
                StopResetTimer();
                MbmFramework.Debug.Log(Severity.Debug, "DisplayRecived");
                MbmPresentation.UserMessage.Show(title, "", MbmMessageBoxButton.OK, MbmMessageBoxImage.Detailed);
                SendAtCommandAsync(mAtHandler.GetSelectFromItemMenuCommand(0));
            };
        }

        /// <summary>
        /// Does nothing unless the customization enables the SIM toolkit settings. Otherwise it
        /// subscribes to toolkit events and module state changes, and loads the menu at once if the
        /// module is already past Searching.
        /// </summary>
        public override void InitializeComponent()
        {
            if (!Customization.WMShowSimToolkitSettings) return;

            Device.Interface.RegisterCallback(MBM.EventType.SIMToolkitEvent, HandleUnsolicited);
            Device.Interface.StartNotify(MBM.EventType.SIMToolkitEvent);

            mModel.Device.PropertyChanged += HandleModelPropertyChanged;

            mLastKnownModuleState = mModel.Device.ModuleState;
            if (mLastKnownModuleState > ModuleState.Searching)
            {
                RefreshMenu();
            }
        }

        private void HandleModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("ModuleState"))
            {
                // Rising above Searching loads the menu. Dropping to Searching or below clears it,
                // ends any pending request and moves the settings view off the operator tab.
                // Changes that stay on one side of the threshold do nothing.
                if (mLastKnownModuleState <= ModuleState.Searching && mModel.Device.ModuleState > ModuleState.Searching)
                {
                    RefreshMenu();
                }
                else if (mLastKnownModuleState > ModuleState.Searching && mModel.Device.ModuleState <= ModuleState.Searching)
                {
                    Menu = null;
                    MenuTitle = "";
                    ToolkitTitle = "";
                    IsMenuAvailable = false;
                    StopResetTimer();

                    var tab = (SettingTabs)UserState.SelectedSettingsTab;
                    if (tab == SettingTabs.OperatorSettings)
                    {
                        UserState.SelectedSettingsTab = (int)SettingTabs.Wirelessmanagersettings;
                    }
                }
                mLastKnownModuleState = mModel.Device.ModuleState;
            }
        }

        /// <summary>
        /// Ignores events when the toolkit settings are off, events of any type but
        /// evtPollUnsolicited, and events whose data is not a string.
        /// </summary>
        private void HandleUnsolicited(object sender, MBM.GenericUpdaterEventArgs e)
        {
            if (!Customization.WMShowSimToolkitSettings) return;
            if (e.Type != MBM.GenericUpdaterEventType.evtPollUnsolicited) return;
            var info = e.Data as string;
            if (info == null) return;
            mAtHandler.ParseAtCommadLine(info);
        }

        /// <summary>
        /// Both cases start the reset timer before sending. If a request is already pending, the
        /// timer keeps its original deadline rather than restarting.
        /// </summary>
        private void HandleMenueSelection(int id)
        {
            switch (mActiveMenuType)
            {
                case SimToolkitUnsolicitedType.Menu:
                    {
                        StartResetTimer();
                        SendAtCommandAsync(mAtHandler.GetSelectFromMenuCommand(id));
                        break;
                    }
                case SimToolkitUnsolicitedType.Item:
                    {
                        StartResetTimer();
                        SendAtCommandAsync(mAtHandler.GetSelectFromItemMenuCommand(id));
                        break;
                    }
            }
        }

        /// <summary>
        /// Cancel ends any pending request, sends the cancel command and reloads the main menu.
        /// Back ends the pending request and sends the back command without reloading.
        /// </summary>
        private void HandleUiCommand(ToolkitCommands tc)
        {
            switch (tc)
            {
                case ToolkitCommands.CancelCommand:
                    {
                        StopResetTimer();
                        SendAtCommandAsync(mAtHandler.GetCancelCommand());
                        RefreshMenu();
                        break;
                    }
                case ToolkitCommands.BackCommand:
                    {
                        StopResetTimer();
                        SendAtCommandAsync(mAtHandler.GetBackCommand());
                        break;
                    }
            }
        }

        /// <summary>
        /// Each command runs on a new thread so the caller is not blocked; the reply and the error
        /// code are discarded.
        /// </summary>
        private void SendAtCommandAsync(string command)
        {
            var t = new Thread(() =>
            {
                int error = 0;
                Device.Interface.SendAtCommand(10000, command, ref error);
            });
            t.Start();
        }

        /// <summary>
        /// Sends the menu query on the calling thread and waits for the reply. It then feeds each
        /// CR LF separated line to the parser, where the header and rows rebuild the menu through
        /// MenuRecived.
        /// </summary>
        private void RefreshMenu()
        {
            int error = 0;
            var data = Device.Interface.SendAtCommand(10000, mAtHandler.GetMenuCommand(), ref error);
            var lines = data.Split(new[] {"\r\n"}, StringSplitOptions.None);
            foreach (var line in lines)
                mAtHandler.ParseAtCommadLine(line);
        }

        #region Reset timer

        /// <summary>
        /// Guards the reset timer: StartResetTimer does nothing while it is true, and
        /// StopResetTimer does nothing while it is false; its change notification lets the view
        /// show a pending request.
        /// </summary>
        private bool mIsRequestInProgress;
        public bool IsRequestInProgress
        {
            get
            {
                return mIsRequestInProgress;
            }
            set
            {
                mIsRequestInProgress = value;
                FirePropertyChanged("IsRequestInProgress");
            }
        }
        private System.Timers.Timer mResetTimer;

        /// <summary>
        /// AutoReset false makes the timer fire once, 60 seconds after the selection.
        /// </summary>
        private void StartResetTimer()
        {
            if (IsRequestInProgress)
            {
                return;
            }
            IsRequestInProgress = true;
            mResetTimer = new System.Timers.Timer();
            mResetTimer.Elapsed += HandleResetTimerElapsed;
            mResetTimer.Interval = cResetTimerInterval;
            mResetTimer.AutoReset = false;
            mResetTimer.Start();
        }

        /// <summary>
        /// Runs on a thread-pool thread when no toolkit line arrived in time. It ends the request,
        /// sends the cancel command and reloads the main menu, as the Cancel command does.
        /// </summary>
        private void HandleResetTimerElapsed(object sender, ElapsedEventArgs e)
        {
            StopResetTimer();
            SendAtCommandAsync(mAtHandler.GetCancelCommand());
            RefreshMenu();
        }

        /// <summary>
        /// Unhooks, stops and disposes the timer and drops the reference, so the next
        /// StartResetTimer builds a fresh one.
        /// </summary>
        private void StopResetTimer()
        {
            if (!IsRequestInProgress)
            {
                return;
            }
            IsRequestInProgress = false;
            if (mResetTimer == null)
            {
                return;
            }
            mResetTimer.Elapsed -= HandleResetTimerElapsed;
            mResetTimer.Stop();
            mResetTimer.Dispose();
            mResetTimer = null;
        }

        /// <summary>
        /// Only the reset timer is released here.
        /// </summary>
        public override void Dispose()
        {
            StopResetTimer();
        }
        #endregion

        #region Commands
        
        /// <summary>
        /// Commands are always accepted; HandleCommandExecute then filters them by parameter type.
        /// </summary>
        protected override bool mCanExecute { get { return true; } }
        protected override void HandleCommandExecute(string message)
        {
            // Only a ToolkitCommands parameter is acted on; the message string itself is not used.
            if (!(mExecuteParameter is ToolkitCommands)) return;

            var toolkitCommand = (ToolkitCommands)mExecuteParameter;
            HandleUiCommand(toolkitCommand);
        }
        #endregion Commands
    }
}
