// Stand-in for the modem's device API (Calvalin.MBM, the device's own library, not part of this source):
// a modem held in memory. It answers every call from its own state and raises the registered callbacks,
// synchronously on the calling thread, when that state changes (the SMS-sent event follows SendSMS after
// ModemStandInSettings.SmsSentDelay; the facility-lock event of SetSIMLock, the radio and network events of
// SetRadioState and the AutoConnect event of the auto-connect setters come a moment after the call has
// returned, as a module answers). Calls marked "stand-in only" are not part of the device API: they
// let a test or a run make the modem do what a network or a user would (receive an SMS, change network, ...).
// The values it starts with are in ModemStandInSettings.

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Calvalin.MBM
{
    public partial class ModemStandIn : IDevice
    {
        #region Private Fields

        private readonly object mSync = new object();
        private readonly ModemStandInSettings mSettings;
        private readonly Dictionary<EventType, List<Callback>> mCallbacks = new Dictionary<EventType, List<Callback>>();
        private readonly HashSet<EventType> mNotifying = new HashSet<EventType>();
        private readonly Queue<Pending> mLater = new Queue<Pending>();
        private readonly object mRaisingLater = new object();
        private bool mIsOpen;
        private bool mIsDeviceInserted;
        private bool mIsDisposed;

        #endregion

        public ModemStandIn(ModemStandInSettings settings)
        {
            mSettings = settings;
            mIsDeviceInserted = settings.IsDeviceInserted;
            mFirmwareVersion = settings.FirmwareVersion;
            InitializeSim();
            InitializeNetwork();
            InitializeProfiles();
            InitializeMessaging();
            InitializeGps();
            mModuleUpgrade = new ModuleUpgradePart(this);
            UpdateRegistration(new Pending());
        }

        #region Callbacks

        private class Callback
        {
            public Type ArgsType;
            public Action<object, EventArgs> Invoke;
        }

        /// <summary>Events noted while the state lock is held, raised after it is released.</summary>
        private class Pending : List<KeyValuePair<EventType, EventArgs>>
        {
            public void Add(EventType type, EventArgs args)
            {
                Add(new KeyValuePair<EventType, EventArgs>(type, args));
            }

            public void AddFirst(EventType type, EventArgs args)
            {
                Insert(0, new KeyValuePair<EventType, EventArgs>(type, args));
            }
        }

        private void AddCallback(EventType type, Type argsType, Action<object, EventArgs> invoke)
        {
            lock (mSync)
            {
                List<Callback> callbacks;
                if (!mCallbacks.TryGetValue(type, out callbacks))
                {
                    callbacks = new List<Callback>();
                    mCallbacks.Add(type, callbacks);
                }

                callbacks.Add(new Callback { ArgsType = argsType, Invoke = invoke });
            }
        }

        private void Raise(Pending pending)
        {
            foreach (KeyValuePair<EventType, EventArgs> item in pending)
            {
                Raise(item.Key, item.Value);
            }
        }

        /// <summary>Raises the events as the module's answer, a moment after the call has returned, in the order they were noted.</summary>
        private void RaiseLater(Pending pending)
        {
            lock (mLater)
            {
                mLater.Enqueue(pending);
            }

            System.Threading.ThreadPool.QueueUserWorkItem(state =>
            {
                System.Threading.Thread.Sleep(50);
                lock (mRaisingLater)
                {
                    Pending next;
                    lock (mLater)
                    {
                        next = mLater.Dequeue();
                    }

                    Raise(next);
                }
            });
        }

        private void Raise(EventType type, EventArgs args)
        {
            List<Callback> callbacks;
            lock (mSync)
            {
                if (mIsDisposed || !mNotifying.Contains(type) || !mCallbacks.TryGetValue(type, out callbacks))
                {
                    return;
                }

                callbacks = callbacks.Where(c => c.ArgsType == args.GetType()).ToList();
            }

            foreach (Callback callback in callbacks)
            {
                callback.Invoke(this, args);
            }
        }

        public void RegisterCallback(EventType type, DeviceCommunicatingEventhandler callback)
        {
            AddCallback(type, typeof(DeviceCommunicatingEventArgs), (sender, e) => callback(sender, (DeviceCommunicatingEventArgs)e));
        }

        public void RegisterCallback(EventType type, DeviceInsertedEventhandler callback)
        {
            AddCallback(type, typeof(DeviceInsertedEventArgs), (sender, e) => callback(sender, (DeviceInsertedEventArgs)e));
        }

        public void RegisterCallback(EventType type, SIMInsertedEventhandler callback)
        {
            AddCallback(type, typeof(SIMInsertedEventArgs), (sender, e) => callback(sender, (SIMInsertedEventArgs)e));
        }

        public void RegisterCallback(EventType type, SIMLockStatusEventhandler callback)
        {
            AddCallback(type, typeof(SIMLockStatusEventArgs), (sender, e) => callback(sender, (SIMLockStatusEventArgs)e));
        }

        public void RegisterCallback(EventType type, SIMUnlockEventhandler callback)
        {
            AddCallback(type, typeof(SIMUnlockEventArgs), (sender, e) => callback(sender, (SIMUnlockEventArgs)e));
        }

        public void RegisterCallback(EventType type, SIMUnlockRetryEventhandler callback)
        {
            AddCallback(type, typeof(SIMUnlockRetryEventArgs), (sender, e) => callback(sender, (SIMUnlockRetryEventArgs)e));
        }

        public void RegisterCallback(EventType type, FacilityLockEventhandler callback)
        {
            AddCallback(type, typeof(FacilityLockEventArgs), (sender, e) => callback(sender, (FacilityLockEventArgs)e));
        }

        public void RegisterCallback(EventType type, SATUpdatedNotificationEventhandler callback)
        {
            AddCallback(type, typeof(SATUpdatedNotificationEventArgs), (sender, e) => callback(sender, (SATUpdatedNotificationEventArgs)e));
        }

        public void RegisterCallback(EventType type, RadioEventhandler callback)
        {
            AddCallback(type, typeof(RadioEventArgs), (sender, e) => callback(sender, (RadioEventArgs)e));
        }

        public void RegisterCallback(EventType type, WirelessDisableStateChangedEventhandler callback)
        {
            AddCallback(type, typeof(WirelessDisableStateChangedEventArgs), (sender, e) => callback(sender, (WirelessDisableStateChangedEventArgs)e));
        }

        public void RegisterCallback(EventType type, NetworkStatusEventhandler callback)
        {
            AddCallback(type, typeof(NetworkStatusEventArgs), (sender, e) => callback(sender, (NetworkStatusEventArgs)e));
        }

        public void RegisterCallback(EventType type, RegistrationTypeChangedEventhandler callback)
        {
            AddCallback(type, typeof(RegistrationTypeChangedEventArgs), (sender, e) => callback(sender, (RegistrationTypeChangedEventArgs)e));
        }

        public void RegisterCallback(EventType type, SignalStrengthEventhandler callback)
        {
            AddCallback(type, typeof(SignalStrengthEventArgs), (sender, e) => callback(sender, (SignalStrengthEventArgs)e));
        }

        public void RegisterCallback(EventType type, PLMNsIdentifiedEventhandler callback)
        {
            AddCallback(type, typeof(PLMNsIdentifiedEventArgs), (sender, e) => callback(sender, (PLMNsIdentifiedEventArgs)e));
        }

        public void RegisterCallback(EventType type, PLMNSelectionModeEventhandler callback)
        {
            AddCallback(type, typeof(PLMNSelectionModeEventArgs), (sender, e) => callback(sender, (PLMNSelectionModeEventArgs)e));
        }

        public void RegisterCallback(EventType type, ManuelPLMNSelectionAllowedChangedEventhandler callback)
        {
            AddCallback(type, typeof(ManuelPLMNSelectionAllowedChangedEventArgs), (sender, e) => callback(sender, (ManuelPLMNSelectionAllowedChangedEventArgs)e));
        }

        public void RegisterCallback(EventType type, ConnectionStatusEventhandler callback)
        {
            AddCallback(type, typeof(ConnectionStatusEventArgs), (sender, e) => callback(sender, (ConnectionStatusEventArgs)e));
        }

        public void RegisterCallback(EventType type, ConnectionStatisticsEventhandler callback)
        {
            AddCallback(type, typeof(ConnectionStatisticsEventArgs), (sender, e) => callback(sender, (ConnectionStatisticsEventArgs)e));
        }

        public void RegisterCallback(EventType type, GenericUpdaterEventhandler callback)
        {
            AddCallback(type, typeof(GenericUpdaterEventArgs), (sender, e) => callback(sender, (GenericUpdaterEventArgs)e));
        }

        public void RegisterCallback(EventType type, ProfileStatusChangedEventhandler callback)
        {
            AddCallback(type, typeof(ProfileStatusChangedEventArgs), (sender, e) => callback(sender, (ProfileStatusChangedEventArgs)e));
        }

        public void RegisterCallback(EventType type, SMSRecivedEventhandler callback)
        {
            AddCallback(type, typeof(SMSRecivedEventArgs), (sender, e) => callback(sender, (SMSRecivedEventArgs)e));
        }

        public void RegisterCallback(EventType type, SMSRecivedClassZeroEventhandler callback)
        {
            AddCallback(type, typeof(SMSRecivedClassZeroEventArgs), (sender, e) => callback(sender, (SMSRecivedClassZeroEventArgs)e));
        }

        public void RegisterCallback(EventType type, SMSRecivedDeliveryReportEventhandler callback)
        {
            AddCallback(type, typeof(SMSRecivedDeliveryReportEventArgs), (sender, e) => callback(sender, (SMSRecivedDeliveryReportEventArgs)e));
        }

        public void RegisterCallback(EventType type, SMSSentEventhandler callback)
        {
            AddCallback(type, typeof(SMSSentEventArgs), (sender, e) => callback(sender, (SMSSentEventArgs)e));
        }

        public void RegisterCallback(EventType type, SMSMemoryFullEventhandler callback)
        {
            AddCallback(type, typeof(SMSMemoryFullEventArgs), (sender, e) => callback(sender, (SMSMemoryFullEventArgs)e));
        }

        public void RegisterCallback(EventType type, GPSStateChangedEventhandler callback)
        {
            AddCallback(type, typeof(GPSStateChangedEventArgs), (sender, e) => callback(sender, (GPSStateChangedEventArgs)e));
        }

        public void RegisterCallback(EventType type, GpsSuplConfigUpdatedEventhandler callback)
        {
            AddCallback(type, typeof(GpsSuplConfigUpdatedEventArgs), (sender, e) => callback(sender, (GpsSuplConfigUpdatedEventArgs)e));
        }

        public void RegisterCallback(EventType type, GPSSuplNotifyEventhandler callback)
        {
            AddCallback(type, typeof(GPSSuplNotifyEventArgs), (sender, e) => callback(sender, (GPSSuplNotifyEventArgs)e));
        }

        public void RegisterCallback(EventType type, CertificateUnknownEventhandler callback)
        {
            AddCallback(type, typeof(CertificateUnknownEventArgs), (sender, e) => callback(sender, (CertificateUnknownEventArgs)e));
        }

        public void RegisterCallback(EventType type, ProvisioningDocumentRecivedEventhandler callback)
        {
            AddCallback(type, typeof(ProvisioningDocumentRecivedEventArgs), (sender, e) => callback(sender, (ProvisioningDocumentRecivedEventArgs)e));
        }

        public void StartNotify(EventType type)
        {
            lock (mSync)
            {
                mNotifying.Add(type);
            }
        }

        public void StopNotify(EventType type)
        {
            lock (mSync)
            {
                mNotifying.Remove(type);
            }
        }

        #endregion

        #region Lifecycle

        public int Open()
        {
            lock (mSync)
            {
                mIsOpen = true;
                return (int)Errors.NO_ERROR;
            }
        }

        public void Close()
        {
            lock (mSync)
            {
                mIsOpen = false;
            }
        }

        public void Dispose()
        {
            lock (mSync)
            {
                mIsOpen = false;
                mIsDisposed = true;
                mCallbacks.Clear();
                mNotifying.Clear();
                StopSmsTimers();
            }
        }

        #endregion

        #region Error answers

        private int DeviceError()
        {
            if (!mIsOpen)
            {
                return (int)Errors.API_NOT_OPEN;
            }

            if (!mIsDeviceInserted)
            {
                return (int)Errors.NO_DEVICE;
            }

            return (int)Errors.NO_ERROR;
        }

        private int SimError()
        {
            int error = DeviceError();
            if (error != (int)Errors.NO_ERROR)
            {
                return error;
            }

            switch (CurrentLock)
            {
                case LockType.NoSim:
                    return (int)Errors.SIM_NOT_INSERTED;
                case LockType.Pin:
                    return (int)Errors.SIM_PIN_REQUIRED;
                case LockType.Puk:
                    return (int)Errors.SIM_PUK_REQUIRED;
                case LockType.Blocked:
                    return (int)Errors.SIM_LOCKED;
            }

            return (int)Errors.NO_ERROR;
        }

        private string DeviceAnswer(ref int error, string value)
        {
            lock (mSync)
            {
                error = DeviceError();
                return error == (int)Errors.NO_ERROR ? value : string.Empty;
            }
        }

        #endregion

        #region Device information

        public Diagnosis GetDiagnosis(ref int error)
        {
            lock (mSync)
            {
                Diagnosis diagnosis = new Diagnosis { deviceState = DeviceState.DEVICE_NOT_INSERTED };
                if (!mIsOpen)
                {
                    error = (int)Errors.API_NOT_OPEN;
                    return diagnosis;
                }

                error = (int)Errors.NO_ERROR;
                if (mIsDeviceInserted)
                {
                    diagnosis.deviceState = DeviceState.DEVICE_READY;
                }

                return diagnosis;
            }
        }

        public string GetFirmwareVersion(ref int error)
        {
            return DeviceAnswer(ref error, mFirmwareVersion);
        }

        public string GetFirmwareBuildDate(ref int error)
        {
            return DeviceAnswer(ref error, mSettings.FirmwareBuildDate);
        }

        public string GetFirmwareCustomization(ref int error)
        {
            return DeviceAnswer(ref error, mSettings.FirmwareCustomization);
        }

        public string GetDriverVersion(ref int error)
        {
            return DeviceAnswer(ref error, mSettings.DriverVersion);
        }

        public string GetDeviceType(ref int error)
        {
            return DeviceAnswer(ref error, mSettings.DeviceType);
        }

        public string GetHardwareVersion(ref int error)
        {
            return DeviceAnswer(ref error, mSettings.HardwareVersion);
        }

        public string GetIMEI(ref int error)
        {
            return DeviceAnswer(ref error, mSettings.IMEI);
        }

        /// <summary>The text of a result code: the name of its Errors member, e.g. "Not valid pin code".</summary>
        public string GetErrorMessage(int errorCode, ref int error)
        {
            error = (int)Errors.NO_ERROR;
            foreach (FieldInfo field in typeof(Errors).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if ((int)field.GetValue(null) == errorCode)
                {
                    string name = field.Name.Replace('_', ' ').ToLowerInvariant();
                    return char.ToUpperInvariant(name[0]) + name.Substring(1);
                }
            }

            error = (int)Errors.INVALID_PARAMETER;
            return "Unknown error " + errorCode;
        }

        /// <summary>
        /// Answers the AT commands whose answers the modem holds: AT, AT+CGSN (IMEI), AT+CGMR (firmware),
        /// AT+CGMM (model), AT+CIMI (IMSI) and the SIM toolkit menu (AT*ESTKMENU?, AT*ESTKMENU=, AT*ESTKRES=).
        /// Anything else answers ERROR.
        /// </summary>
        public string SendAtCommand(int timeout, string command, ref int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                if (error != (int)Errors.NO_ERROR)
                {
                    return string.Empty;
                }

                string at = (command ?? string.Empty).Trim().ToUpperInvariant();
                switch (at)
                {
                    case "AT":
                        return "OK";
                    case "AT+CGSN":
                        return mSettings.IMEI + "\r\nOK";
                    case "AT+CGMR":
                        return mFirmwareVersion + "\r\nOK";
                    case "AT+CGMM":
                        return mSettings.DeviceType + "\r\nOK";
                }

                if (at == "AT+CIMI" || at.StartsWith("AT*ESTK"))
                {
                    error = SimError();
                    if (error != (int)Errors.NO_ERROR)
                    {
                        return "ERROR";
                    }

                    if (at == "AT+CIMI")
                    {
                        return mSettings.IMSI + "\r\nOK";
                    }

                    if (at == "AT*ESTKMENU?")
                    {
                        StringBuilder menu = new StringBuilder();
                        menu.AppendFormat("*ESTKSMENU: {0},0,{1}\r\n", mSettings.SimToolkitTitle, mSettings.SimToolkitItems.Count);
                        for (int i = 0; i < mSettings.SimToolkitItems.Count; i++)
                        {
                            menu.AppendFormat("{0},{1}\r\n", i + 1, mSettings.SimToolkitItems[i]);
                        }

                        return menu.Append("OK").ToString();
                    }

                    if (at.StartsWith("AT*ESTKMENU=") || at.StartsWith("AT*ESTKRES="))
                    {
                        return "OK";
                    }
                }

                error = (int)Errors.INTERNAL_AT_ERROR;
                return "ERROR";
            }
        }

        #endregion

        #region Stand-in only: the device comes and goes

        /// <summary>Stand-in only: the modem is plugged in; raises the device-inserted and device-communicating events.</summary>
        public void InsertDevice()
        {
            Pending pending = new Pending();
            lock (mSync)
            {
                if (mIsDeviceInserted)
                {
                    return;
                }

                mIsDeviceInserted = true;
                pending.Add(EventType.DeviceInsertedEvent, new DeviceInsertedEventArgs { IsInserted = true, ErrorCode = (int)Errors.NO_ERROR });
                pending.Add(EventType.DeviceCommunicatingEvent, new DeviceCommunicatingEventArgs());
                UpdateRegistration(pending);
            }

            Raise(pending);
        }

        /// <summary>Stand-in only: the modem is pulled out; the SIM forgets its PIN entry, the connection and GPS stop.</summary>
        public void RemoveDevice()
        {
            Pending pending = new Pending();
            lock (mSync)
            {
                if (!mIsDeviceInserted)
                {
                    return;
                }

                mIsDeviceInserted = false;
                mIsPinVerified = false;
                mGpsState.gpsStatus = GPSStatus.Off;
                mGpsState.gpsMode = GPSMode.Disabled;
                pending.Add(EventType.DeviceInsertedEvent, new DeviceInsertedEventArgs { IsInserted = false, ErrorCode = (int)Errors.NO_ERROR });
                UpdateRegistration(pending);
            }

            Raise(pending);
        }

        /// <summary>Stand-in only: the values the modem answers from (e.g. another module's device type, read at its next insertion).</summary>
        public ModemStandInSettings Settings
        {
            get { return mSettings; }
        }

        #endregion
    }
}
