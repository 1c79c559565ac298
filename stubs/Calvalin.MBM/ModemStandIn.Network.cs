// Stand-in for the modem's device API (Calvalin.MBM, the device's own library, not part of this source):
// radio, frequency bands, network registration and PLMN selection, the data connection and its statistics.

using System.Collections.Generic;
using System.Linq;

namespace Calvalin.MBM
{
    public partial class ModemStandIn
    {
        #region Private Fields

        private bool mIsRadioOn;
        private RadioMode mRadioMode;
        private bool mIsSleepRadioOn;
        private bool mIsShutdownRadioOn;
        private bool mIsWirelessDisableActive;
        private List<FrequencyBand> mBands;
        private List<StandInNetwork> mNetworks;
        private StandInNetwork mNetwork;
        private RegistrationType mRegistration;
        private int mSignalBars;
        private int mSelectionMode;
        private string mManualNetworkCode;
        private bool mIsManualSelectionAllowed;
        private ConnectionState mConnectionState;
        private bool mIsNextConnectionRefused;
        private bool mIsAutoConnectOn;
        private bool mIsAutoConnectAfterSleepOn;
        private ConnectionMode mAutoConnectionMode;
        private ulong mSessionRxBytes;
        private ulong mSessionTxBytes;
        private ulong mSessionMilliseconds;
        private ulong mAccumulatedRxBytes;

        #endregion

        private void InitializeNetwork()
        {
            mIsRadioOn = mSettings.IsRadioOn;
            mRadioMode = mSettings.RadioMode;
            mIsSleepRadioOn = mSettings.IsSleepRadioOn;
            mIsShutdownRadioOn = mSettings.IsShutdownRadioOn;
            mIsWirelessDisableActive = mSettings.IsWirelessDisableActive;
            mBands = new List<FrequencyBand>(mSettings.FrequencyBands);
            mNetworks = new List<StandInNetwork>(mSettings.Networks);
            mSignalBars = mSettings.SignalBars;
            mIsManualSelectionAllowed = mSettings.IsManualSelectionAllowed;
            mRegistration = RegistrationType.None;
            mConnectionState = ConnectionState.Disconnected;
            mIsAutoConnectOn = mSettings.IsAutoConnectOn;
            mIsAutoConnectAfterSleepOn = mSettings.IsAutoConnectAfterSleepOn;
            mAutoConnectionMode = mSettings.AutoConnectionMode;
        }

        #region Radio

        public bool GetRadioState(ref int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                return mIsRadioOn;
            }
        }

        public RadioMode GetRadioMode(ref int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                return mRadioMode;
            }
        }

        /// <summary>
        /// Turns the radio on or off and sets its mode; the modem registers or loses the network. The events
        /// come as the module's answer.
        /// </summary>
        public int SetRadioState(bool isOn, RadioMode mode)
        {
            Pending pending = new Pending();
            int result;
            lock (mSync)
            {
                result = DeviceError();
                if (result == (int)Errors.NO_ERROR && isOn && mIsWirelessDisableActive)
                {
                    result = (int)Errors.W_DISABLE_ACTIVE;
                }

                if (result == (int)Errors.NO_ERROR)
                {
                    mRadioMode = mode;
                    if (isOn != mIsRadioOn)
                    {
                        mIsRadioOn = isOn;
                        pending.Add(EventType.RadioEvent, new RadioEventArgs { IsOn = isOn, ErrorCode = result });
                        UpdateRegistration(pending);
                    }
                }
            }

            RaiseLater(pending);
            return result;
        }

        public bool GetSleepRadioState(ref int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                return mIsSleepRadioOn;
            }
        }

        public int SetSleepRadioState(bool isOn)
        {
            lock (mSync)
            {
                int result = DeviceError();
                if (result == (int)Errors.NO_ERROR)
                {
                    mIsSleepRadioOn = isOn;
                }

                return result;
            }
        }

        public bool GetShutdownRadioState(ref int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                return mIsShutdownRadioOn;
            }
        }

        public int SetShutdownRadioState(bool isOn)
        {
            lock (mSync)
            {
                int result = DeviceError();
                if (result == (int)Errors.NO_ERROR)
                {
                    mIsShutdownRadioOn = isOn;
                }

                return result;
            }
        }

        public WirelessDisableState GetWirelessDisableState(ref int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                return mIsWirelessDisableActive ? WirelessDisableState.WirelessDisableActivated : WirelessDisableState.WirelessDisableNotActivated;
            }
        }

        public List<FrequencyBand> GetFrequencyBands(out int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                return error == (int)Errors.NO_ERROR ? new List<FrequencyBand>(mBands) : new List<FrequencyBand>();
            }
        }

        /// <summary>Enables or disables the given bands; a band the modem does not have is refused.</summary>
        public int SetFrequencyBands(List<FrequencyBand> bands)
        {
            lock (mSync)
            {
                int result = DeviceError();
                if (result != (int)Errors.NO_ERROR)
                {
                    return result;
                }

                if (bands.Any(b => !mBands.Any(m => m.type == b.type)))
                {
                    return (int)Errors.INVALID_PARAMETER;
                }

                foreach (FrequencyBand band in bands)
                {
                    int i = mBands.FindIndex(m => m.type == band.type);
                    mBands[i] = new FrequencyBand { type = band.type, isEnabled = band.isEnabled };
                }

                return result;
            }
        }

        #endregion

        #region Network registration

        private bool HasService
        {
            get { return mRegistration == RegistrationType.Home || mRegistration == RegistrationType.Roaming; }
        }

        /// <summary>The signal of the network the modem hears, whether or not it is registered on it.</summary>
        private int SignalBars
        {
            get { return mNetwork != null ? mSignalBars : 0; }
        }

        private StandInNetwork FindNetwork(string networkCode)
        {
            return mNetworks.FirstOrDefault(n => n.NetworkCode == networkCode);
        }

        /// <summary>
        /// Registers the modem as its state allows: with device, ready SIM and radio it registers on the
        /// selected network (automatic: the SIM's home network, else the first available one).
        /// </summary>
        private void UpdateRegistration(Pending pending)
        {
            StandInNetwork network = null;
            RegistrationType registration = RegistrationType.None;
            if (IsSimReady && mIsRadioOn && !mIsWirelessDisableActive)
            {
                network = mSelectionMode == 1
                    ? FindNetwork(mManualNetworkCode)
                    : FindNetwork(HomeNetworkCode) ?? mNetworks.FirstOrDefault(n => n.Availability == Availability.Available);
                registration = RegistrationOn(network);
            }

            SetRegistration(pending, registration, network);
        }

        private RegistrationType RegistrationOn(StandInNetwork network)
        {
            if (network == null)
            {
                return RegistrationType.Searching;
            }

            if (network.Availability == Availability.Forbidden)
            {
                return RegistrationType.Denied;
            }

            return network.NetworkCode == HomeNetworkCode ? RegistrationType.Home : RegistrationType.Roaming;
        }

        private void SetRegistration(Pending pending, RegistrationType registration, StandInNetwork network)
        {
            if (registration == mRegistration && network == mNetwork)
            {
                return;
            }

            bool hadService = HasService;
            mRegistration = registration;
            mNetwork = network;
            NetworkStatus status = CurrentNetworkStatus;
            pending.Add(EventType.NetworkStatusEvent, new NetworkStatusEventArgs
            {
                HasService = status.hasService,
                Registration = status.registration,
                Service = status.service,
                NetworkCode = status.networkCode,
                OperatorName = status.OperatorName,
                ErrorCode = (int)Errors.NO_ERROR,
            });
            pending.Add(EventType.CSRegistrationTypeChangedEvent, new RegistrationTypeChangedEventArgs { RegistrationType = registration });
            pending.Add(EventType.SignalStrengthEvent, new SignalStrengthEventArgs { Bars = SignalBars, ErrorCode = (int)Errors.NO_ERROR });

            if (hadService && !HasService)
            {
                DropConnection(pending, ConnectionState.Disconnected);
            }
            else if (!hadService && HasService)
            {
                mConnectionState = ConnectionState.NoCallActive;
                pending.Add(EventType.ConnectionStatusEvent, new ConnectionStatusEventArgs { State = mConnectionState, IPAddress = string.Empty, ErrorCode = (int)Errors.NO_ERROR });
                AutoConnect(pending);
            }
        }

        private NetworkStatus CurrentNetworkStatus
        {
            get
            {
                return new NetworkStatus
                {
                    hasService = HasService,
                    registration = mRegistration,
                    service = HasService ? mNetwork.Service : ServiceType.None,
                    networkCode = mNetwork != null ? mNetwork.NetworkCode : string.Empty,
                    OperatorName = mNetwork != null ? mNetwork.Name : string.Empty,
                };
            }
        }

        public NetworkStatus GetNetworkStatus(ref int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                return CurrentNetworkStatus;
            }
        }

        public RegistrationType GetCSRegistrationType(ref int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                return mRegistration;
            }
        }

        public int GetRssiBar(ref int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                return SignalBars;
            }
        }

        public string GetOperatorDisplayString(ref int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                if (error == (int)Errors.NO_ERROR && !HasService)
                {
                    error = (int)Errors.NO_NETWORK_SERVICE;
                }

                return error == (int)Errors.NO_ERROR ? mNetwork.Name : string.Empty;
            }
        }

        /// <summary>Searches the networks; the result comes with the PLMNs-identified event.</summary>
        public int GetPLMNSelection()
        {
            Pending pending = new Pending();
            int result;
            lock (mSync)
            {
                result = SimError();
                if (result == (int)Errors.NO_ERROR && (!mIsRadioOn || mIsWirelessDisableActive))
                {
                    result = (int)Errors.RADIO_OFF;
                }

                if (result == (int)Errors.NO_ERROR)
                {
                    List<NetworkData> networks = mNetworks.Select(n => new NetworkData
                    {
                        name = n.Name,
                        networkCode = n.NetworkCode,
                        rat = n.Rat,
                        availability = (int)n.Availability,
                    }).ToList();
                    pending.Add(EventType.PLMNsIdentifiedEvent, new PLMNsIdentifiedEventArgs { Networks = networks, ErrorCode = result });
                }
            }

            Raise(pending);
            return result;
        }

        /// <summary>0: automatic selection, 1: manual selection.</summary>
        public int GetPLMNSelectionMode(ref int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                return mSelectionMode;
            }
        }

        public bool GetIsManualPLMNSelectionModeAllowed(ref int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                return mIsManualSelectionAllowed;
            }
        }

        /// <summary>Mode 0 selects the network automatically; mode 1 registers on the network of plmn.</summary>
        public int SetPLMNSelectionMode(int mode, PLMNData plmn)
        {
            Pending pending = new Pending();
            int result;
            lock (mSync)
            {
                result = SimError();
                if (result == (int)Errors.NO_ERROR && (!mIsRadioOn || mIsWirelessDisableActive))
                {
                    result = (int)Errors.RADIO_OFF;
                }

                if (result == (int)Errors.NO_ERROR && mode == 1)
                {
                    StandInNetwork network = FindNetwork(plmn.networkCode);
                    if (!mIsManualSelectionAllowed)
                    {
                        result = (int)Errors.OPERATION_NOT_ALLOWED_IN_CURRENT_STATE;
                    }
                    else if (network == null)
                    {
                        result = (int)Errors.INVALID_PARAMETER;
                    }
                    else if (network.Availability == Availability.Forbidden)
                    {
                        result = (int)Errors.NETWORK_FAILURE;
                    }
                    else
                    {
                        mManualNetworkCode = network.NetworkCode;
                    }
                }
                else if (result == (int)Errors.NO_ERROR && mode != 0)
                {
                    result = (int)Errors.INVALID_PARAMETER;
                }

                if (result == (int)Errors.NO_ERROR)
                {
                    mSelectionMode = mode;
                    pending.Add(EventType.PLMNSelectionModeEvent, new PLMNSelectionModeEventArgs { SelectionMode = mode, ErrorCode = result });
                    UpdateRegistration(pending);
                }
            }

            Raise(pending);
            return result;
        }

        #endregion

        #region Stand-in only: the network changes

        /// <summary>
        /// Stand-in only: the modem registers on another network (a code from ModemStandInSettings.Networks,
        /// or null) with the given registration; raises the network-status, registration and signal events.
        /// </summary>
        public void ChangeNetwork(string networkCode, RegistrationType registration)
        {
            Pending pending = new Pending();
            lock (mSync)
            {
                SetRegistration(pending, registration, networkCode == null ? null : FindNetwork(networkCode));
            }

            Raise(pending);
        }

        /// <summary>Stand-in only: the network refuses the next connection after it has begun, as for an unknown APN.</summary>
        public void RefuseNextConnection()
        {
            lock (mSync)
            {
                mIsNextConnectionRefused = true;
            }
        }

        /// <summary>Stand-in only: the network allows or forbids manual network selection.</summary>
        public void SetManualSelectionAllowed(bool isAllowed)
        {
            Pending pending = new Pending();
            lock (mSync)
            {
                mIsManualSelectionAllowed = isAllowed;
                pending.Add(EventType.ManuellPLMNSelectionAllowedChanged, new ManuelPLMNSelectionAllowedChangedEventArgs { IsAllowed = isAllowed });
            }

            Raise(pending);
        }

        #endregion

        #region Connection

        /// <summary>Connects with the current profile; raises the connecting and connected states and the new addresses.</summary>
        public int Connect(ConnectionType type)
        {
            Pending pending = new Pending();
            int result;
            lock (mSync)
            {
                result = ConnectCore(pending);
            }

            Raise(pending);
            return result;
        }

        private int ConnectCore(Pending pending)
        {
            int result = SimError();
            if (result != (int)Errors.NO_ERROR)
            {
                return result;
            }

            if (!HasService)
            {
                return (int)Errors.NO_NETWORK_SERVICE;
            }

            if (mConnectionState == ConnectionState.Connected)
            {
                return (int)Errors.ALREADY_CONNECTED;
            }

            if (!mProfiles.Any(p => p.id == mCurrentProfileId))
            {
                return (int)Errors.NO_ACTIVE_PROFILE;
            }

            mSessionRxBytes = 0;
            mSessionTxBytes = 0;
            mSessionMilliseconds = 0;
            pending.Add(EventType.ConnectionStatusEvent, new ConnectionStatusEventArgs { State = ConnectionState.Connecting, IPAddress = string.Empty, ErrorCode = result });
            if (mIsNextConnectionRefused)
            {
                mIsNextConnectionRefused = false;
                mConnectionState = ConnectionState.NoCallActive;
                pending.Add(EventType.ConnectionStatusEvent, new ConnectionStatusEventArgs { State = mConnectionState, IPAddress = string.Empty, ErrorCode = (int)Errors.ERROR_INVALID_ACCESS_POINT_NAME_OR_FEATURE_NOT_PROVISIONED });
                return result;
            }

            mConnectionState = ConnectionState.Connected;
            pending.Add(EventType.ConnectionStatusEvent, new ConnectionStatusEventArgs { State = ConnectionState.Connected, IPAddress = mSettings.IPAddress, ErrorCode = result });
            pending.Add(EventType.GenericUpdaterEvent, new GenericUpdaterEventArgs { Type = GenericUpdaterEventType.IPAddressChanged, Data = mSettings.IPAddress });
            pending.Add(EventType.GenericUpdaterEvent, new GenericUpdaterEventArgs { Type = GenericUpdaterEventType.DNSAddressChanged, Data = mSettings.Dns1 });
            pending.Add(EventType.GenericUpdaterEvent, new GenericUpdaterEventArgs { Type = GenericUpdaterEventType.IPV6_IP_ADDRESS_UPDATE, Data = mSettings.IPv6Address });
            pending.Add(EventType.GenericUpdaterEvent, new GenericUpdaterEventArgs { Type = GenericUpdaterEventType.IPV6_NETWORK_PARAMETER_UPDATE, Data = mSettings.IPv6Dns1 });
            return result;
        }

        /// <summary>Connects by itself when the network comes, as the auto-connection mode says.</summary>
        private void AutoConnect(Pending pending)
        {
            if (mAutoConnectionMode == ConnectionMode.ALWAYS_CONNECT ||
                (mAutoConnectionMode == ConnectionMode.HOME_ONLY && mRegistration == RegistrationType.Home))
            {
                ConnectCore(pending);
            }
        }

        public int Disconnect()
        {
            Pending pending = new Pending();
            int result;
            lock (mSync)
            {
                result = DeviceError();
                if (result == (int)Errors.NO_ERROR && mConnectionState != ConnectionState.Connected)
                {
                    result = (int)Errors.NOT_CONNECTED;
                }

                if (result == (int)Errors.NO_ERROR)
                {
                    DropConnection(pending, ConnectionState.NoCallActive);
                }
            }

            Raise(pending);
            return result;
        }

        /// <summary>
        /// Ends the connection, if any, and leaves the modem in the given idle state: NoCallActive when it
        /// keeps the network, Disconnected when it has lost it.
        /// </summary>
        private void DropConnection(Pending pending, ConnectionState idleState)
        {
            if (mConnectionState == ConnectionState.Connected)
            {
                pending.Add(EventType.ConnectionStatusEvent, new ConnectionStatusEventArgs { State = ConnectionState.Disconnecting, IPAddress = mSettings.IPAddress, ErrorCode = (int)Errors.NO_ERROR });
                mConnectionState = ConnectionState.Disconnected;
                pending.Add(EventType.ConnectionStatusEvent, new ConnectionStatusEventArgs { State = mConnectionState, IPAddress = string.Empty, ErrorCode = (int)Errors.NO_ERROR });
                pending.Add(EventType.GenericUpdaterEvent, new GenericUpdaterEventArgs { Type = GenericUpdaterEventType.IPAddressChanged, Data = string.Empty });
                pending.Add(EventType.GenericUpdaterEvent, new GenericUpdaterEventArgs { Type = GenericUpdaterEventType.IPV6_IP_ADDRESS_UPDATE, Data = string.Empty });
                pending.Add(EventType.GenericUpdaterEvent, new GenericUpdaterEventArgs { Type = GenericUpdaterEventType.IPV6_NETWORK_PARAMETER_UPDATE, Data = string.Empty });
            }

            if (mConnectionState != idleState)
            {
                mConnectionState = idleState;
                pending.Add(EventType.ConnectionStatusEvent, new ConnectionStatusEventArgs { State = mConnectionState, IPAddress = string.Empty, ErrorCode = (int)Errors.NO_ERROR });
            }
        }

        public ConnectionState GetConnectionState(ref int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                return mConnectionState;
            }
        }

        public string GetIPAddress(ref int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                if (error == (int)Errors.NO_ERROR && mConnectionState != ConnectionState.Connected)
                {
                    error = (int)Errors.NOT_CONNECTED;
                }

                return error == (int)Errors.NO_ERROR ? mSettings.IPAddress : string.Empty;
            }
        }

        public int GetDNSAddress(ref string dns1, ref string dns2)
        {
            lock (mSync)
            {
                int result = DeviceError();
                if (result == (int)Errors.NO_ERROR && mConnectionState != ConnectionState.Connected)
                {
                    result = (int)Errors.NOT_CONNECTED;
                }

                dns1 = result == (int)Errors.NO_ERROR ? mSettings.Dns1 : string.Empty;
                dns2 = result == (int)Errors.NO_ERROR ? mSettings.Dns2 : string.Empty;
                return result;
            }
        }

        public void ResetAccumulativeStatistics(ref int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                if (error == (int)Errors.NO_ERROR)
                {
                    mAccumulatedRxBytes = 0;
                }
            }
        }

        public bool GetAutoConnect(ref int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                return mIsAutoConnectOn;
            }
        }

        public void SetAutoConnect(bool isOn)
        {
            SetConnectionSetting(() => mIsAutoConnectOn != isOn, () => mIsAutoConnectOn = isOn);
        }

        public bool GetAutoconnectAfterSleep(ref int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                return mIsAutoConnectAfterSleepOn;
            }
        }

        public void SetAutoconnectAfterSleep(bool isOn)
        {
            SetConnectionSetting(() => mIsAutoConnectAfterSleepOn != isOn, () => mIsAutoConnectAfterSleepOn = isOn);
        }

        public ConnectionMode GetAutoConnectionMode(ref int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                return mAutoConnectionMode;
            }
        }

        public void SetAutoConnectionMode(ConnectionMode mode)
        {
            SetConnectionSetting(() => mAutoConnectionMode != mode, () => mAutoConnectionMode = mode);
        }

        /// <summary>
        /// Changes an auto-connect setting; a change is told to every client with the generic AutoConnect event,
        /// as the module's answer.
        /// </summary>
        private void SetConnectionSetting(System.Func<bool> isChanged, System.Action change)
        {
            Pending pending = new Pending();
            lock (mSync)
            {
                if (DeviceError() != (int)Errors.NO_ERROR || !isChanged())
                {
                    return;
                }

                change();
                pending.Add(EventType.GenericUpdaterEvent, new GenericUpdaterEventArgs { Type = GenericUpdaterEventType.AutoConnect });
            }

            RaiseLater(pending);
        }

        #endregion

        #region Stand-in only: data passes the connection

        /// <summary>
        /// Stand-in only: data passes the connection; adds to the session and accumulated counters and raises
        /// the statistics event (session totals and the rates of this transfer, in bytes per second).
        /// </summary>
        public void Transfer(ulong rxBytes, ulong txBytes, ulong milliseconds)
        {
            Pending pending = new Pending();
            lock (mSync)
            {
                if (mConnectionState != ConnectionState.Connected)
                {
                    return;
                }

                mSessionRxBytes += rxBytes;
                mSessionTxBytes += txBytes;
                mSessionMilliseconds += milliseconds;
                mAccumulatedRxBytes += rxBytes;
                pending.Add(EventType.ConnectionStatisticsEvent, new ConnectionStatisticsEventArgs
                {
                    RxBytes = mSessionRxBytes,
                    TxBytes = mSessionTxBytes,
                    Milliseconds = mSessionMilliseconds,
                    RxRate = milliseconds == 0 ? 0 : rxBytes * 1000 / milliseconds,
                    TxRate = milliseconds == 0 ? 0 : txBytes * 1000 / milliseconds,
                });
            }

            Raise(pending);
        }

        /// <summary>Stand-in only: the bytes received since the accumulated statistics were reset.</summary>
        public ulong AccumulatedRxBytes
        {
            get { lock (mSync) { return mAccumulatedRxBytes; } }
        }

        #endregion
    }
}
