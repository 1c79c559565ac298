// Stand-in for the modem's device API (Calvalin.MBM, the device's own library, not part of this source):
// the interface the components reach the modem through (Device.GetDeviceInterface).
// Result codes are Errors values (0 = success); "ref int error" answers the result of a getter.

using System;
using System.Collections;
using System.Collections.Generic;

namespace Calvalin.MBM
{
    public interface IDevice : IDisposable
    {
        #region Lifecycle and callbacks

        int Open();
        void Close();

        /// <summary>
        /// Registers a handler for an event type. The handler is called only while notification for
        /// that event type is started (StartNotify).
        /// </summary>
        void RegisterCallback(EventType type, DeviceCommunicatingEventhandler callback);
        void RegisterCallback(EventType type, DeviceInsertedEventhandler callback);
        void RegisterCallback(EventType type, SIMInsertedEventhandler callback);
        void RegisterCallback(EventType type, SIMLockStatusEventhandler callback);
        void RegisterCallback(EventType type, SIMUnlockEventhandler callback);
        void RegisterCallback(EventType type, SIMUnlockRetryEventhandler callback);
        void RegisterCallback(EventType type, FacilityLockEventhandler callback);
        void RegisterCallback(EventType type, SATUpdatedNotificationEventhandler callback);
        void RegisterCallback(EventType type, RadioEventhandler callback);
        void RegisterCallback(EventType type, WirelessDisableStateChangedEventhandler callback);
        void RegisterCallback(EventType type, NetworkStatusEventhandler callback);
        void RegisterCallback(EventType type, RegistrationTypeChangedEventhandler callback);
        void RegisterCallback(EventType type, SignalStrengthEventhandler callback);
        void RegisterCallback(EventType type, PLMNsIdentifiedEventhandler callback);
        void RegisterCallback(EventType type, PLMNSelectionModeEventhandler callback);
        void RegisterCallback(EventType type, ManuelPLMNSelectionAllowedChangedEventhandler callback);
        void RegisterCallback(EventType type, ConnectionStatusEventhandler callback);
        void RegisterCallback(EventType type, ConnectionStatisticsEventhandler callback);
        void RegisterCallback(EventType type, GenericUpdaterEventhandler callback);
        void RegisterCallback(EventType type, ProfileStatusChangedEventhandler callback);
        void RegisterCallback(EventType type, SMSRecivedEventhandler callback);
        void RegisterCallback(EventType type, SMSRecivedClassZeroEventhandler callback);
        void RegisterCallback(EventType type, SMSRecivedDeliveryReportEventhandler callback);
        void RegisterCallback(EventType type, SMSSentEventhandler callback);
        void RegisterCallback(EventType type, SMSMemoryFullEventhandler callback);
        void RegisterCallback(EventType type, GPSStateChangedEventhandler callback);
        void RegisterCallback(EventType type, GpsSuplConfigUpdatedEventhandler callback);
        void RegisterCallback(EventType type, GPSSuplNotifyEventhandler callback);
        void RegisterCallback(EventType type, CertificateUnknownEventhandler callback);
        void RegisterCallback(EventType type, ProvisioningDocumentRecivedEventhandler callback);
        void StartNotify(EventType type);
        void StopNotify(EventType type);

        #endregion

        #region Device information

        Diagnosis GetDiagnosis(ref int error);
        string GetFirmwareVersion(ref int error);
        string GetFirmwareBuildDate(ref int error);
        string GetFirmwareCustomization(ref int error);
        string GetDriverVersion(ref int error);
        string GetDeviceType(ref int error);
        string GetHardwareVersion(ref int error);
        string GetIMEI(ref int error);
        string GetErrorMessage(int errorCode, ref int error);
        string SendAtCommand(int timeout, string command, ref int error);

        #endregion

        #region SIM and locks

        LockType GetSIMLockState(ref int error);
        int SIMVerify(SimUnlockType type, string pin, string puk);
        int SetSIMPassword(string oldPin, string newPin);
        int SetSIMLock(SimUnlockType type, bool enable, string pin);
        SimlockFacilityState GetSIMLock(SimUnlockType type, out int attemptsLeft);
        string GetICCID(ref int error);
        string GetIMSI(ref int error);
        string GetMSISDN(ref int error);
        int GetMNC(ref int error);
        int GetMNCLength(ref int error);

        #endregion

        #region Radio

        bool GetRadioState(ref int error);
        RadioMode GetRadioMode(ref int error);
        int SetRadioState(bool isOn, RadioMode mode);
        bool GetSleepRadioState(ref int error);
        int SetSleepRadioState(bool isOn);
        bool GetShutdownRadioState(ref int error);
        int SetShutdownRadioState(bool isOn);
        WirelessDisableState GetWirelessDisableState(ref int error);
        List<FrequencyBand> GetFrequencyBands(out int error);
        int SetFrequencyBands(List<FrequencyBand> bands);

        #endregion

        #region Network and PLMN selection

        NetworkStatus GetNetworkStatus(ref int error);
        RegistrationType GetCSRegistrationType(ref int error);
        int GetRssiBar(ref int error);
        string GetOperatorDisplayString(ref int error);
        int GetPLMNSelection();
        int GetPLMNSelectionMode(ref int error);
        bool GetIsManualPLMNSelectionModeAllowed(ref int error);
        int SetPLMNSelectionMode(int mode, PLMNData plmn);

        #endregion

        #region Connection and auto-connect

        int Connect(ConnectionType type);
        int Disconnect();
        ConnectionState GetConnectionState(ref int error);
        string GetIPAddress(ref int error);
        int GetDNSAddress(ref string dns1, ref string dns2);
        void ResetAccumulativeStatistics(ref int error);
        bool GetAutoConnect(ref int error);
        void SetAutoConnect(bool isOn);
        bool GetAutoconnectAfterSleep(ref int error);
        void SetAutoconnectAfterSleep(bool isOn);
        ConnectionMode GetAutoConnectionMode(ref int error);
        void SetAutoConnectionMode(ConnectionMode mode);

        #endregion

        #region Profiles

        ArrayList GetProfileList(ref int error);
        CurrentProfile GetCurrentProfile(ref int error);
        int SetCurrentProfile(int id);
        int AddProfile(Profile profile, ref int error);
        int ModifyProfile(Profile profile);
        int DeleteProfile(int id);
        int OpenImportedProfileList(string fileName, ref string notImportedProfiles, ref string overwrittenProfiles);

        #endregion

        #region SMS

        void SetSMSMode(SMSMode mode);
        List<SMSContent> GetSMSList(ref int error);
        int SaveSMS(SMSContent sms, ref int error);
        void DeleteSMS(int index, ref int error);
        SMSStorageStatus GetSMSStorageStatus(ref int error);
        int SendSMS(SMSContent sms, out int error);
        SMSConfig GetSMSConfig(ref int error);
        void SetSMSConfig(SMSConfig config);
        SMSConfig SetSMSDefaultConfig(ref int error);

        #endregion

        #region Phone book

        List<PhoneBookPost> GetPhoneBook(ref int error);
        int SavePostToPhoneBook(PhoneBookPost post);
        void DeletePostInPhoneBook(PhoneBookPost post);
        PhoneBookStorageStatus GetPhoneBookStorageStatus(ref int error);

        #endregion

        #region GPS, SUPL and auto-sensing

        int EnableGPS(GPSMode mode, int fixInterval);
        int DisableGPS();
        GpsState GetGpsState(out int error);
        GpsSupport GetGpsSupport(out int error);
        int GetGPSPort(ref int error);
        GpsSuplConfig GetGpsSuplConfig(ref int error);
        int SetGpsSuplConfig(GpsSuplConfig config);
        GpsAutoSensingConfig GetGpsAutoSensingConfig(ref int error);
        void SetGpsAutoSensingConfig(GpsAutoSensingConfig config);
        void VerifySuplNotification(int messageId, bool isAccepted);

        #endregion

        #region Provisioning and certificates

        void VerifyUnknownCertificate(int messageId, bool isAccepted);
        void VerifyProvisioningDocument(int messageId, bool isAccepted, string pin);

        #endregion

        #region Module upgrade

        IModuleUpgrade ModuleUpgrade { get; }

        #endregion
    }

    /// <summary>The module-upgrade part of the device API.</summary>
    public interface IModuleUpgrade
    {
        event UpgradeNotificationEventhandler UpgradeNotification;
        event UpgradeResultEventhandler UpgradeResult;
        event UpgradeStatusChangeEventhandler UpgradeStatusChange;

        UpgradeInfo GetUpgradeInfo(ref int error);
        void VerifyUpgrade(bool isAccepted);
        void VerifyUpgradeActivation(bool isAccepted);
    }
}
