// Stand-in for the modem's device API (Calvalin.MBM, the device's own library, not part of this source):
// the GPS receiver (state, support, SUPL and auto-sensing settings; the NMEA stream itself goes to the serial
// port GetGPSPort names and is not produced here), SUPL notifications, unknown certificates and provisioning
// documents from the network.

using System.Collections.Generic;

namespace Calvalin.MBM
{
    public partial class ModemStandIn
    {
        #region Private Fields

        private GpsState mGpsState;
        private GpsSuplConfig mSuplConfig;
        private GpsAutoSensingConfig mAutoSensingConfig;
        private int mNextMessageId;
        private Dictionary<int, bool?> mSuplNotifications;
        private Dictionary<int, bool?> mUnknownCertificates;
        private Dictionary<int, bool?> mProvisioningDocuments;
        private Dictionary<int, string> mProvisioningPins;

        #endregion

        private void InitializeGps()
        {
            mGpsState = new GpsState
            {
                gpsStatus = GPSStatus.Off,
                gpsMode = GPSMode.Disabled,
                gpsAgpsStatus = GPSAgpsStatus.OK,
                gpsTemperature = GpsTemperatureStatus.Normal,
                fixInterval = 0,
            };
            mSuplConfig = mSettings.SuplConfig;
            mAutoSensingConfig = mSettings.AutoSensingConfig;
            mNextMessageId = 1;
            mSuplNotifications = new Dictionary<int, bool?>();
            mUnknownCertificates = new Dictionary<int, bool?>();
            mProvisioningDocuments = new Dictionary<int, bool?>();
            mProvisioningPins = new Dictionary<int, string>();
        }

        private bool IsGpsModeSupported(GPSMode mode)
        {
            switch (mode)
            {
                case GPSMode.Standalone:
                    return mSettings.GpsSupport.standAlone;
                case GPSMode.LTO:
                    return mSettings.GpsSupport.lto;
                case GPSMode.Supl:
                    return mSettings.GpsSupport.supl && mSuplConfig.enableSupl;
                case GPSMode.Pgps:
                    return mSettings.GpsSupport.pgps;
            }

            return false;
        }

        /// <summary>Starts the receiver in a mode the modem supports; it searches for a fix (GPS-state event).</summary>
        public int EnableGPS(GPSMode mode, int fixInterval)
        {
            Pending pending = new Pending();
            int result;
            lock (mSync)
            {
                result = DeviceError();
                if (result == (int)Errors.NO_ERROR && !mSettings.GpsSupport.standAlone)
                {
                    result = (int)Errors.NO_GPS_RECEIVER;
                }
                else if (result == (int)Errors.NO_ERROR && mGpsState.gpsStatus != GPSStatus.Off)
                {
                    result = (int)Errors.GPS_ALREADY_ENABLED;
                }
                else if (result == (int)Errors.NO_ERROR && !IsGpsModeSupported(mode))
                {
                    result = (int)Errors.FEATURE_NOT_SUPPORTED;
                }

                if (result == (int)Errors.NO_ERROR)
                {
                    mGpsState.gpsStatus = GPSStatus.Searching;
                    mGpsState.gpsMode = mode;
                    mGpsState.fixInterval = fixInterval;
                    pending.Add(EventType.GpsStateChangedEvent, new GPSStateChangedEventArgs { State = mGpsState });
                }
            }

            Raise(pending);
            return result;
        }

        public int DisableGPS()
        {
            Pending pending = new Pending();
            int result;
            lock (mSync)
            {
                result = DeviceError();
                if (result == (int)Errors.NO_ERROR && mGpsState.gpsStatus == GPSStatus.Off)
                {
                    result = (int)Errors.GPS_RECEIVER_ALREADY_OFF;
                }

                if (result == (int)Errors.NO_ERROR)
                {
                    mGpsState.gpsStatus = GPSStatus.Off;
                    mGpsState.gpsMode = GPSMode.Disabled;
                    pending.Add(EventType.GpsStateChangedEvent, new GPSStateChangedEventArgs { State = mGpsState });
                }
            }

            Raise(pending);
            return result;
        }

        public GpsState GetGpsState(out int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                return mGpsState;
            }
        }

        public GpsSupport GetGpsSupport(out int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                return error == (int)Errors.NO_ERROR ? mSettings.GpsSupport : new GpsSupport();
            }
        }

        /// <summary>The number of the serial port (COMn) the receiver writes its NMEA sentences to.</summary>
        public int GetGPSPort(ref int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                return error == (int)Errors.NO_ERROR ? mSettings.GpsPort : 0;
            }
        }

        public GpsSuplConfig GetGpsSuplConfig(ref int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                return mSuplConfig;
            }
        }

        /// <summary>Stores the SUPL settings; every client hears of a change with the SUPL-config-updated event.</summary>
        public int SetGpsSuplConfig(GpsSuplConfig config)
        {
            Pending pending = new Pending();
            int result;
            lock (mSync)
            {
                result = DeviceError();
                if (result == (int)Errors.NO_ERROR && !mSettings.GpsSupport.supl)
                {
                    result = (int)Errors.FEATURE_NOT_SUPPORTED;
                }

                if (result == (int)Errors.NO_ERROR && !config.Equals(mSuplConfig))
                {
                    mSuplConfig = config;
                    pending.Add(EventType.GpsSuplConfigUpdatedEvent, new GpsSuplConfigUpdatedEventArgs { ProfileStatus = ProfileStatus.ManualProfileSet, SuplConfig = config });
                }
            }

            Raise(pending);
            return result;
        }

        public GpsAutoSensingConfig GetGpsAutoSensingConfig(ref int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                return mAutoSensingConfig;
            }
        }

        public void SetGpsAutoSensingConfig(GpsAutoSensingConfig config)
        {
            lock (mSync)
            {
                if (DeviceError() == (int)Errors.NO_ERROR)
                {
                    mAutoSensingConfig = config;
                }
            }
        }

        /// <summary>The user's answer to a SUPL notification that asked for verification.</summary>
        public void VerifySuplNotification(int messageId, bool isAccepted)
        {
            Answer(mSuplNotifications, messageId, isAccepted);
        }

        public void VerifyUnknownCertificate(int messageId, bool isAccepted)
        {
            Answer(mUnknownCertificates, messageId, isAccepted);
        }

        public void VerifyProvisioningDocument(int messageId, bool isAccepted, string pin)
        {
            lock (mSync)
            {
                if (Answer(mProvisioningDocuments, messageId, isAccepted))
                {
                    mProvisioningPins[messageId] = pin;
                }
            }
        }

        private bool Answer(Dictionary<int, bool?> requests, int messageId, bool isAccepted)
        {
            lock (mSync)
            {
                if (!requests.ContainsKey(messageId) || requests[messageId].HasValue)
                {
                    return false;
                }

                requests[messageId] = isAccepted;
                return true;
            }
        }

        #region Stand-in only: the receiver and the network

        /// <summary>Stand-in only: the receiver's status changes (e.g. LockedAndTracking on a fix) while it is on.</summary>
        public void SetGpsStatus(GPSStatus status)
        {
            Pending pending = new Pending();
            lock (mSync)
            {
                if (mGpsState.gpsStatus == GPSStatus.Off || status == mGpsState.gpsStatus)
                {
                    return;
                }

                mGpsState.gpsStatus = status;
                pending.Add(EventType.GpsStateChangedEvent, new GPSStateChangedEventArgs { State = mGpsState });
            }

            Raise(pending);
        }

        /// <summary>Stand-in only: the network sends a SUPL notification; answers its message id.</summary>
        public int ReceiveSuplNotification(GPSSuplNIMessageType type, string requestorId, string clientName)
        {
            int messageId;
            lock (mSync)
            {
                messageId = mNextMessageId++;
                mSuplNotifications.Add(messageId, null);
            }

            Raise(EventType.GpsSuplNotify, new GPSSuplNotifyEventArgs
            {
                MessageID = messageId,
                MessageType = type,
                RequestorIdText = requestorId ?? string.Empty,
                ClientNameText = clientName ?? string.Empty,
            });
            return messageId;
        }

        /// <summary>Stand-in only: a server presents a certificate the modem does not know; answers the message id.</summary>
        public int ReceiveUnknownCertificate(CertificateUnknownAppIdType appId)
        {
            int messageId;
            lock (mSync)
            {
                messageId = mNextMessageId++;
                mUnknownCertificates.Add(messageId, null);
            }

            Raise(EventType.CertificateUnknown, new CertificateUnknownEventArgs { AppId = appId, MessageID = messageId });
            return messageId;
        }

        /// <summary>Stand-in only: the network sends a provisioning document; answers the message id.</summary>
        public int ReceiveProvisioningDocument(bool isPinRequested)
        {
            int messageId;
            lock (mSync)
            {
                messageId = mNextMessageId++;
                mProvisioningDocuments.Add(messageId, null);
            }

            Raise(EventType.ProvisioningDocumentRecivedEvent, new ProvisioningDocumentRecivedEventArgs { MessageID = messageId, IsPinRequested = isPinRequested });
            return messageId;
        }

        /// <summary>Stand-in only: the answer given to a SUPL notification, certificate or provisioning document (null: none yet).</summary>
        public bool? GetAnswer(int messageId)
        {
            lock (mSync)
            {
                bool? answer;
                if (mSuplNotifications.TryGetValue(messageId, out answer) ||
                    mUnknownCertificates.TryGetValue(messageId, out answer) ||
                    mProvisioningDocuments.TryGetValue(messageId, out answer))
                {
                    return answer;
                }

                return null;
            }
        }

        /// <summary>Stand-in only: the PIN given with the answer to a provisioning document.</summary>
        public string GetProvisioningPin(int messageId)
        {
            lock (mSync)
            {
                string pin;
                return mProvisioningPins.TryGetValue(messageId, out pin) ? pin : null;
            }
        }

        #endregion
    }
}
