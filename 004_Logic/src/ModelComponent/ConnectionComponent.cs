/*
 * Tracks the modem's data connection for the presentation layer and lets a command connect or
 * disconnect it. The class holds the connection state and the IPv4 and IPv6 address and DNS
 * values, and raises property-change notifications when they change. Device callbacks for
 * connection status, generic updates and network status feed new values in. Every state write goes
 * through the ConnectionState setter, which may hand the value to the MaaaIXNOTIASim component
 * while its activation runs, and then adjusts toggle availability and statistics. Toggling takes a
 * legacy or a Windows 8 path by OS version; both may ask the user to agree to roaming before
 * connecting. InitializeComponent subscribes the handlers, so it must run before any events can
 * arrive.
 */
using System;
using Calvalin.Mbm.Modem;
using Calvalin.MBM;
using IPv6DataHolder = Calvalin.Mbm.Device.IPv6DataHolder;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.MbmSystem;

namespace Calvalin.Mbm.ModelComponent
{
    internal class ConnectionComponent : ModelComponentBase, IConnectionComponent
    {
        #region Variables

        /// <summary>
        /// Set true just before Connect is called. It is cleared when a disconnect starts and by
        /// ConnectionStateUpdated. It decides whether a connection error is shown and whether
        /// MaaaIXNOTIASim activation may be started.
        /// </summary>
        bool mIsTryingToConnect = false;
        /// <summary>
        /// Backs mCanExecute and starts true, so the toggle command is usable before any device
        /// event has arrived.
        /// </summary>
        bool mIsToggleConnectAviable = true;
        /// <summary>
        /// Starts as NoCallActive, so a toggle before the first sync takes the connect branch on
        /// both toggle paths.
        /// </summary>
        ConnectionState m_connectionState = ConnectionState.NoCallActive;
        /// <summary>
        /// IPv4 values start empty and are emptied again when the module state drops below Locked.
        /// </summary>
        string m_networkIP = string.Empty;
        string m_networkDNS1 = string.Empty;
        string m_networkDNS2 = string.Empty;
        /// <summary>
        /// IPv6 values come only from IPv6DataHolder, through generic update events or ResetIPv6.
        /// </summary>
        string ipv6NetworkIP = string.Empty;
        string ipv6NetworkDNS1 = string.Empty;
        string ipv6NetworkDNS2 = string.Empty;
        #endregion

        #region Singleton
        /// <summary>
        /// The protected constructor and the lazily filled mInstance let Instance hand out the
        /// single shared object.
        /// </summary>
        protected ConnectionComponent() { }
        static ConnectionComponent mInstance;

        #region Properties

        private IDeviceComponent Device
        {
            // Each access asks the factory again instead of caching, so every use gets whatever
            // instance the factory returns at that moment.
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }
        
        private IWMCustomization Customization
        {
            get { return Calvalin.Mbm.MbmPresentation.Customization.Modem; }
        }

        private WMMessage Message
        {
            get { return Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage; }
        }

        private INetworkSelection Network 
        {
            get {return ModelComponentFactory.GetInstance<INetworkSelection>(); }
        } 
        
        private IProfileComponent Profile
        {
            get {return ModelComponentFactory.GetInstance<IProfileComponent>();}
        }
            
        #endregion
        
        // Disables toggle connect when an ongoing connection attempt is handled, and when activation is ongoing
        private bool IsToggleConnectAviable
        {
            get { return mIsToggleConnectAviable; }
            // Raises FireCanExecuteChanged only on a real change, so writing the same value again
            // does not make bound commands re-query mCanExecute.
            set
            {
                // A change has been made 
                if (value != mIsToggleConnectAviable)
                {
                    mIsToggleConnectAviable = value;
                    FireCanExecuteChanged();
                }
            }
        }
        
        // Yes - toggling to connect, No - Toggling to disconnect
        private bool IsTryingToConnect
        {
            get { return mIsTryingToConnect; }
            // Unlike the other setters, this one raises no notification; the value is only read
            // inside this class.
            set
            {
                // A change has been made 
                if (value != mIsTryingToConnect)
                {
                    mIsTryingToConnect = value;
                }
            }
        }

        public IConnectionStatistics Statistics
        {
            get { return ModelComponentFactory.GetInstance<IConnectionStatistics>(); }
        }

        public IConnectionConfiguration Config
        {
            get { return ModelComponentFactory.GetInstance<IConnectionConfiguration>(); }
        }

        private IActivationNotificationComponent ActivationNotification
        {
            get { return ModelComponentFactory.GetInstance<IActivationNotificationComponent>(); }
        }

		#endregion

        #region IConnectionComponent Members

        /// <summary>
        /// Derived from m_connectionState alone. The empty setter discards any value written to it,
        /// so the flag changes only through ConnectionState.
        /// </summary>
        public bool Connected
        {
            get { return m_connectionState == ConnectionState.Connected; }
            set { }
        }

        public ConnectionState ConnectionState
        {
            get
            {
                return m_connectionState;
            }

            // The steps run in order: an optional start of MaaaIXNOTIASim activation, storing the
            // state, a statistics flag, ConnectionStateUpdated, and then both notifications. The
            // notifications fire on every write, even when the value is unchanged.
            set
            {
                // Activation starts only if all of these hold: the customization is on, the
                // profile was not chosen manually, a connect attempt is pending, no activation is
                // running, and the new state is NoCallActive. In other words, a connect attempt
                // that ends with no call.
                if (Customization.MaaaIXNOTIASimActivation)
                {
                    if (!ProfileComponent.Instance.ChoseProfileManual)
                    {
                        MbmFramework.Debug.Log(Severity.Info, "IsTryingToConnect: {0}, MAAAActivatingInProgress: {1}, newConnectionState: {2}.",
                                                                mIsTryingToConnect, MaaaIXNOTIASimComponent.Instance.MAAAActivatingInProgress, value);
                        if (mIsTryingToConnect && !MaaaIXNOTIASimComponent.Instance.MAAAActivatingInProgress && value == ConnectionState.NoCallActive)
                        {
                            MaaaIXNOTIASimComponent.Instance.MaaaSimActivation();
                        }
                    }
                }

                // The flag is read after the possible activation call above. While activation
                // runs, the stored state is whatever GetConnectionState maps the incoming value
                // to, not the raw value.
                if (!MaaaIXNOTIASimComponent.Instance.MAAAActivatingInProgress)
                {
                    m_connectionState = value;
                }
                else
                {
                    m_connectionState = MaaaIXNOTIASimComponent.Instance.GetConnectionState(value);
                }

                if (m_connectionState == ConnectionState.Connected)
                {
                    // Each transition into Connected clears HistoryFileUpdated on the statistics
                    // component.
                    Statistics.HistoryFileUpdated = false;
                }

                // Runs before the notifications, so toggle availability and IsTryingToConnect are
                // already adjusted when listeners see ConnectionState and Connected change.
                ConnectionStateUpdated();

                FirePropertyChanged("ConnectionState");
                FirePropertyChanged("Connected");
            }
        }

        public string NetworkIP
        {
            get
            {
                return m_networkIP;
            }

            set
            {
                // The string comparison is by value. A write notifies only when the text differs,
                // so a change from empty to null still counts as a change.
                if (value != m_networkIP)
                {
                    m_networkIP = value;
                    FirePropertyChanged("NetworkIP");
                }
            }
        }

        public string NetworkDNS1
        {
            get
            {
                return m_networkDNS1;
            }

            set
            {
                if (value != m_networkDNS1)
                {
                    m_networkDNS1 = value;
                    FirePropertyChanged("NetworkDNS1");
                }
            }
        }

        public string NetworkDNS2
        {
            get
            {
                return m_networkDNS2;
            }

            set
            {
                if (value != m_networkDNS2)
                {
                    m_networkDNS2 = value;
                    FirePropertyChanged("NetworkDNS2");
                    // Also raises IsDNS2Available, so anything bound to that name re-reads it
                    // whenever the second DNS value changes.
                    FirePropertyChanged("IsDNS2Available");
                }
            }
        }

        public string IPv6NetworkIP
        {
            get
            {
                return ipv6NetworkIP;
            }

            set
            {
                if (value != ipv6NetworkIP)
                {
                    ipv6NetworkIP = value;
                    FirePropertyChanged("IPv6NetworkIP");
                }
            }
        }

        public string IPv6NetworkDNS1
        {
            get
            {
                return ipv6NetworkDNS1;
            }

            set
            {
                if (value != ipv6NetworkDNS1)
                {
                    ipv6NetworkDNS1 = value;
                    FirePropertyChanged("IPv6NetworkDNS1");
                }
            }
        }

        public string IPv6NetworkDNS2
        {
            get
            {
                return ipv6NetworkDNS2;
            }

            set
            {
                if (value != ipv6NetworkDNS2)
                {
                    ipv6NetworkDNS2 = value;
                    FirePropertyChanged("IPv6NetworkDNS2");
                }
            }
        }

        public static ConnectionComponent Instance
        {
            get
            {
                // The instance is created on first access. Later calls return the same object.
                if (mInstance == null)
                {
                    mInstance = new ConnectionComponent();
                }
                return mInstance;
            }
        }
        #endregion

        #region Methods

        #region ModelComponent

        /// <summary>
        /// Sub-components are initialized first. A sync runs only when the module state compares
        /// above Unlocked in enum order. The device callbacks are registered last, so the sync
        /// never overlaps event handling that is set up here.
        /// </summary>
        public override void InitializeComponent()
        {
            Config.InitializeComponent();
            Statistics.InitializeComponent();
            ActivationNotification.InitializeComponent();
            if (Device.ModuleState > ModuleState.Unlocked)
            {
                SyncronizeComponent();
            }
            InitEvents();
        }

        private void InitEvents()
        {
            // Module state changes drive resync and reset, and language changes re-raise the state
            // text.
            Device.ModuleStateUpdated += OnDeviceModuleStateUpdated;
            Message.LanguageChanged += OnLanguageChanged;
            
            // Each event type registers its callback before StartNotify, so the handler is in
            // place when the first notification can be delivered.
            Device.Interface.RegisterCallback(EventType.ConnectionStatus, OnConnectionStatusEvent);
            Device.Interface.StartNotify(EventType.ConnectionStatus);

            Device.Interface.RegisterCallback(EventType.GenericUpdate, OnGenericUpdaterEvent);
            Device.Interface.StartNotify(EventType.GenericUpdate);

            Device.Interface.RegisterCallback(EventType.NetworkStatus, OnNetworkStatusEvent);
            Device.Interface.StartNotify(EventType.NetworkStatus);
        }

        internal void SyncronizeComponent()
        {
            int error = 0;
            // Assigning through the property runs the full setter, including a possible
            // MaaaIXNOTIASim activation and ConnectionStateUpdated.
            ConnectionState = Device.Interface.GetConnectionState(ref error);
            NetworkIP = Device.Interface.GetIPAddress(ref error);
            string dns1 = "";
            string dns2 = "";

            // The returned code replaces the earlier error value. The DNS strings are assigned as
            // the call leaves them.
            error = Device.Interface.GetDNSAddress(ref dns1, ref dns2);
            NetworkDNS1 = dns1;
            NetworkDNS2 = dns2;

            // Polling is started on every sync, whatever state was read.
            Statistics.StartStopPollingStatistics(true);
        }

        #region IDisposable Members

        public override void Dispose()
        {
            Config.Dispose();
            Statistics.Dispose();
            ActivationNotification.Dispose();

            // Closing the connection on exit depends on the customization. It covers both an
            // established connection and a connect attempt still pending.
            if (Customization.WMCloseConnectionWhenExitWM)
            {
                if (Connected || IsTryingToConnect)
                {
                    Device.Interface.Disconnect();
                }
            }
            MbmFramework.Debug.Log(Severity.Info, "ConnectionComponent Disposed");
        }

        #endregion

        #region Event handling

        // Module State Updated eventhandler
        private void OnDeviceModuleStateUpdated(object sender, ModuleStateUpdatedEventArgs e)
        {
            // Moving from locked to unlocked reloads everything from the device. Falling below
            // Locked clears the IPv4 values and sets the state to Unknown.
            if (Device.IsModuleStateFromLockedToUnlocked(e.NewValue, e.OldValue))
            {
                SyncronizeComponent();
            }
            else if (e.NewValue < ModuleState.Locked)
            {
                ConnectionState = ConnectionState.Unknown;
                NetworkIP = string.Empty;
                NetworkDNS1 = string.Empty;
                NetworkDNS2 = string.Empty;
                // ResetIPv6 may copy the holder's last values instead of clearing the fields,
                // depending on the core capability.
                ResetIPv6();
            }
        }

        private void OnLanguageChanged()
        {
            // The state value is unchanged here. The event is raised so that displayed,
            // language-dependent text for the state is produced again.
            FirePropertyChanged("ConnectionState");
        }

        /// <summary>
        /// Remembers the previous HasService value to detect a change from no service to service.
        /// It starts false, so the first event that reports service also triggers a refresh.
        /// </summary>
        private bool mOldHasService = false;

        internal void OnNetworkStatusEvent(object sender, NetworkStatusEventArgs e)
        {
            // On gaining service, the real state is read back from the device and session
            // statistics are reset.
            if (!mOldHasService && e.HasService)
            {
                int error = 0;
                ConnectionState connState = Device.Interface.GetConnectionState(ref error);
                ConnectionState = connState;

                Statistics.ResetSession();
            }

            mOldHasService = e.HasService;

            // This check catches registration reporting roaming while Network.IsRoaming is false.
            // If the connection is up and RoamingAgreed returns false, ToggleConnection
            // disconnects, because both toggle paths take the disconnect branch in the Connected
            // state. RoamingAgreed returns true without asking when its dialog is turned off.
            if (!Network.IsRoaming && e.Registration == RegistrationType.RegisteredRoaming && Connected && !RoamingAgreed())
            {
                ToggleConnection();
            }
        }

        internal void OnGenericUpdaterEvent(object sender, GenericUpdaterEventArgs e)
        {
            // Each update type refreshes only its own value: IPv4 from Device.Interface, IPv6 from
            // IPv6DataHolder. Any other type does nothing.
            switch (e.Type)
            {
                case GenericUpdaterEventType.IP_ADDRESS_UPDATE:
                    int errorCode = 0;
                    NetworkIP = Device.Interface.GetIPAddress(ref errorCode);
                    break;

                case GenericUpdaterEventType.NETWORK_PARAMETER_UPDATE:
                    string dns1 = "";
                    string dns2 = "";
                    Device.Interface.GetDNSAddress(ref dns1, ref dns2);
                    NetworkDNS1 = dns1;
                    NetworkDNS2 = dns2;
                    break;

                case GenericUpdaterEventType.IPV6_IP_ADDRESS_UPDATE:
                    int errorCodeIPv6 = 0;
                    IPv6NetworkIP = IPv6DataHolder.Instance.GetIPAddress(ref errorCodeIPv6);
                    break;

                case GenericUpdaterEventType.IPV6_NETWORK_PARAMETER_UPDATE:
                    string ipv6dns1 = "";
                    string ipv6dns2 = "";
                    IPv6DataHolder.Instance.GetDNSAddress(ref ipv6dns1, ref ipv6dns2);
                    IPv6NetworkDNS1 = ipv6dns1;
                    IPv6NetworkDNS2 = ipv6dns2;
                    break;
            }
        }

        internal void OnConnectionStatusEvent(object sender, ConnectionStatusEventArgs e)
        {
            // This check comes before the state is assigned below, because that assignment can
            // clear IsTryingToConnect. Errors are reported only for a pending connect attempt with
            // a nonzero code. Two codes get specific texts and all others get the generic one.
            if (IsTryingToConnect && e.ErrorCode != 0)
            {
                string errorMessage = "";

                switch ((Errors)e.ErrorCode)
                {
                    case Errors.ERROR_INVALID_ACCESS_POINT_NAME_OR_FEATURE_NOT_PROVISIONED:
                        errorMessage = Message.MessageBoxConnectionErrorAPN;
                        break;
                    case Errors.ERROR_PDN_CONNECTION_TYPE_IS_NOT_ALLOWED:
                        errorMessage = Message.MessageBoxConnectionErrorUserAuthentication;
                        break;
                    default:
                        errorMessage = Message.ConnectionConnectWMCoreError;
                        break;
                }

                // The box is shown on a separate thread, so this handler goes on to update state
                // and addresses without waiting for it to close.
                MbmFramework.Thread.ExecuteOnNewThread("ConnectionErrorMessageBox", delegate
                {
                    MbmPresentation.UserMessage.Show(errorMessage, Message.MessageBoxConnectionErrorHeader, MbmMessageBoxButton.Ok, MbmMessageBoxImage.Error);
                });
            }

            ConnectionState = e.State;
            NetworkIP = e.IPAddress;

            // DNS is read only when the core capability is CapabilityOnDNSRequest and the module
            // is Active. In every other case both DNS values are cleared.
            if (MbmFramework.Registry.WMCoreCapability == WMCoreCaps.CapabilityOnDNSRequest &&
                Device.ModuleState == ModuleState.Active)
            {
                string dns1 = "";
                string dns2 = "";
                Device.Interface.GetDNSAddress(ref dns1, ref dns2);
                NetworkDNS1 = dns1;
                NetworkDNS2 = dns2;
            }
            else
            {
                NetworkDNS1 = "";
                NetworkDNS2 = "";
            }

            // IPv6 values are refreshed only when the call ends or a disconnect is being toggled.
            switch (e.State)
            {
                case ConnectionState.NoCallActive:
                case ConnectionState.ToggleDisconnect:
                    ResetIPv6();
                    break;
            }

            // Activation notification applies only to models whose upper-cased name starts with
            // "D". It starts on Connected and stops for every other state.
            if (Customization.ActivationNotificationSupported && Device.Model.ToUpper().StartsWith("D"))
            {
                if (e.State == ConnectionState.Connected)
                {
                    ActivationNotification.StartNotification();
                }
                else
                {
                    ActivationNotification.StopNotification();
                }
            }
        }
        #endregion

        public void ToggleConnection()
        {
            var os = Environment.OSVersion.Version;
            // Versions below 6.2 take the legacy path. For example, 6.1 goes to legacy, while 6.2
            // and 10.0 go to the Windows 8 path.
            if ((os.Major < 6) || (os.Major == 6 && os.Minor < 2))
            {
                MbmFramework.Debug.Log(Severity.Info, "Using legacy connection toggling");
                ToggleConnectionLegacy();
            }
            else
            {
                MbmFramework.Debug.Log(Severity.Info, "Using Windows 8 connection toggling");
                ToggleConnectionWin8();
            }
        }

        private void ToggleConnectionLegacy()
        {
            // Availability stays false while the toggle runs. After a successful disconnect it
            // returns only when ConnectionStateUpdated sees a state other than ToggleDisconnect. A
            // failed disconnect restores it at once.
            IsToggleConnectAviable = false;

            // Any state other than NoCallActive counts as connected here. Connecting, Unknown and
            // ToggleDisconnect therefore all lead to a disconnect.
            if (ConnectionState != ConnectionState.NoCallActive)
            {
                IsTryingToConnect = false;
                int error = Device.Interface.Disconnect();

                switch (error)
                {
                    // OK
                    case 0:
                    // Return codes 0 and 1808 are accepted without a message. Any other code
                    // re-enables the toggle and shows the disconnect error.
                    case 1808:
                        break;

                    default:
                        IsToggleConnectAviable = true;
                        MbmPresentation.UserMessage.Show(Message.ConnectionDisconnectWMCoreError, Message.MessageBoxDisconnectionErrorHeader, MbmMessageBoxButton.Ok, MbmMessageBoxImage.Error);
                        break;
                }
                // A running MaaaIXNOTIASim activation is aborted whenever a disconnect is issued,
                // whatever code Disconnect returned.
                if (Customization.MaaaIXNOTIASimActivation && MaaaIXNOTIASimComponent.Instance.MAAAActivatingInProgress)
                {
                    MaaaIXNOTIASimComponent.Instance.AbortMaaaActivation();
                }
            }
            else
            {
                bool letThourgh = false;

                // The roaming dialog appears only while roaming. Without roaming, letThourgh is
                // never consulted and the connect goes ahead.
                if (Network.IsRoaming)
                {
                    letThourgh = RoamingAgreed();
                }

                if (!Network.IsRoaming || letThourgh)
                {
                    if (Customization.MaaaIXNOTIASimActivation)
                    {
                        // The flag is set on the MaaaIXNOTIASim component before Connect, so it is
                        // already set if a state change during the call reaches that component.
                        MaaaIXNOTIASimComponent.Instance.ConnectButtonPressed = true;
                    }

                    IsTryingToConnect = true;
                    int error = Device.Interface.Connect(ConnectionType.Standard);
                    switch (error)
                    {
                        // OK
                        case 0:
                        // Codes 0 and 1502 are accepted. For other codes, the message and early
                        // re-enable are skipped while an activation is running.
                        case 1502:
                            break;

                        default:
                            if (!MaaaIXNOTIASimComponent.Instance.MAAAActivatingInProgress)
                            {
                                IsToggleConnectAviable = true;
                                MbmPresentation.UserMessage.Show(Message.ConnectionConnectWMCoreError, Message.MessageBoxConnectionErrorHeader, MbmMessageBoxButton.Ok, MbmMessageBoxImage.Error);
                            }
                            break;
                    }
                }

                // Reached after success, failure or a declined roaming dialog, so the connect
                // branch always leaves the toggle available.
                IsToggleConnectAviable = true;            
            }
        }

        private void ToggleConnectionWin8()
        {
            IsToggleConnectAviable = false;

            // Unknown is only logged. It then falls into the connect branch, because only
            // Connected disconnects on this path.
            if (ConnectionState == ConnectionState.Unknown)
            {
                MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.Fault, "Connection state unknown, connecting");
            }
            // Unlike the legacy path, Connecting, Unknown and ToggleDisconnect all lead to a
            // connect attempt here.
            if (ConnectionState == ConnectionState.Connected)
            {
                IsTryingToConnect = false;
                int error = Device.Interface.Disconnect();

                switch (error)
                {
                    // OK
                    case 0:
                    case 1808:
                        break;

                    default:
                        IsToggleConnectAviable = true;
                        MbmPresentation.UserMessage.Show(Message.ConnectionDisconnectWMCoreError, Message.MessageBoxDisconnectionErrorHeader, MbmMessageBoxButton.Ok, MbmMessageBoxImage.Error);
                        break;
                }
                if (Customization.MaaaIXNOTIASimActivation && MaaaIXNOTIASimComponent.Instance.MAAAActivatingInProgress)
                {
                    MaaaIXNOTIASimComponent.Instance.AbortMaaaActivation();
                }
            }
            else
            {
                bool letThourgh = false;

                if (Network.IsRoaming)
                {
                    letThourgh = RoamingAgreed();
                }

                if (!Network.IsRoaming || letThourgh)
                {
                    if (Customization.MaaaIXNOTIASimActivation)
                    {
                        MaaaIXNOTIASimComponent.Instance.ConnectButtonPressed = true;
                    }

                    IsTryingToConnect = true;
                    int error = Device.Interface.Connect(ConnectionType.Standard);
                    switch (error)
                    {
                        // OK
                        case 0:
                        case 1502:
                            break;

                        default:
                            if (!MaaaIXNOTIASimComponent.Instance.MAAAActivatingInProgress)
                            {
                                IsToggleConnectAviable = true;
                                MbmPresentation.UserMessage.Show(Message.ConnectionConnectWMCoreError, Message.MessageBoxConnectionErrorHeader, MbmMessageBoxButton.Ok, MbmMessageBoxImage.Error);
                            }
                            break;
                    }
                }

                // As on the legacy path, the connect branch always ends with the toggle available
                // again.
                IsToggleConnectAviable = true;            
            }            
        }

        private bool RoamingAgreed()
        {
            // With the roaming dialog disabled by customization, roaming is treated as agreed
            // without asking.
            if (!Calvalin.Mbm.MbmPresentation.Customization.Messaging.WMShowRoamingAgreed)
            {
                return true;
            }

            MbmDialogResult result = MbmPresentation.UserMessage.Show(Message.WMRoamingMessage, Message.WMRoamingMessageTitle, MbmMessageBoxButton.YesNo, MbmMessageBoxImage.Information, 400, 200, MbmDialogIdentifier.WMRoamingMessageDialog);
            // Only a Yes answer agrees. Every other dialog result returns false.
            return result == MbmDialogResult.Yes ? true : false;
        }

        private void ConnectionStateUpdated()
        {
            // ToggleDisconnect keeps the toggle disabled until a later state arrives. Every other
            // state re-enables it.
            if (ConnectionState != ConnectionState.ToggleDisconnect)
            {
                IsToggleConnectAviable = true;
            }
            switch (ConnectionState)
            {
                case ConnectionState.Connected:
                    // Connected starts statistics polling and ends the connect attempt.
                    Statistics.StartStopPollingStatistics(true);
                    IsTryingToConnect = false;
                    break;
                case ConnectionState.NoCallActive:
                    IsTryingToConnect = false;
                    break;
                // Connecting leaves IsTryingToConnect as it is, so a later status event with an
                // error still shows a message.
                case ConnectionState.Connecting:
                    break;
                case ConnectionState.ToggleDisconnect:
                    IsTryingToConnect = false;
                    break;
                case ConnectionState.Unknown:
                    IsTryingToConnect = false;
                    break;
                case ConnectionState.Disconnected:
                    // Disconnected resets the session statistics but does not clear
                    // IsTryingToConnect.
                    Statistics.ResetSession();
                    break;
            }
        }

        private void ResetIPv6()
        {
            // With the CapabilityOnDNSRequest capability, the IPv6 fields are left as they are.
            // Otherwise they take the holder's stored IP and last DNS values.
            if (MbmFramework.Registry.WMCoreCapability != WMCoreCaps.CapabilityOnDNSRequest)
            {
                IPv6NetworkIP = IPv6DataHolder.Instance.IPv6IPAddress;
                IPv6NetworkDNS1 = IPv6DataHolder.Instance.IPv6lastDNSAddress1;
                IPv6NetworkDNS2 = IPv6DataHolder.Instance.IPv6lastDNSAddress2;
            }
        }


        #endregion

        #region Commands


        protected override bool mCanExecute
        {
            // The command's availability follows IsToggleConnectAviable. Each change of that value
            // raises FireCanExecuteChanged.
            get { return IsToggleConnectAviable; }
        }

        protected override void HandleCommandExecute(string message)
        {
            // Only the exact, case-sensitive message "ToggleConnection" does anything. Any other
            // message is ignored.
            switch (message)
            {
                case "ToggleConnection": CommandToggleConnection(); break;
            }
        }

        private void CommandToggleConnection()
        {
            ToggleConnection();
        }


        #endregion


        #endregion
    }
}
