// Stand-in for the modem's device API (Calvalin.MBM, the device's own library, not part of this source):
// the event data of the device callbacks and their handler delegates.

using System;
using System.Collections.Generic;

namespace Calvalin.MBM
{
    public delegate void DeviceCommunicatingEventhandler(object sender, DeviceCommunicatingEventArgs e);

    public class DeviceCommunicatingEventArgs : EventArgs
    {
    }

    public delegate void DeviceInsertedEventhandler(object sender, DeviceInsertedEventArgs e);

    public class DeviceInsertedEventArgs : EventArgs
    {
        public bool IsInserted { get; internal set; }
        public int ErrorCode { get; internal set; }
    }

    public delegate void SIMInsertedEventhandler(object sender, SIMInsertedEventArgs e);

    public class SIMInsertedEventArgs : EventArgs
    {
        public bool IsInserted { get; internal set; }
        public int ErrorCode { get; internal set; }
    }

    public delegate void SIMLockStatusEventhandler(object sender, SIMLockStatusEventArgs e);

    public class SIMLockStatusEventArgs : EventArgs
    {
        public LockType Lock { get; internal set; }
        public int ErrorCode { get; internal set; }
    }

    public delegate void SIMUnlockEventhandler(object sender, SIMUnlockEventArgs e);

    public class SIMUnlockEventArgs : EventArgs
    {
        public bool Success { get; internal set; }
    }

    public delegate void SIMUnlockRetryEventhandler(object sender, SIMUnlockRetryEventArgs e);

    public class SIMUnlockRetryEventArgs : EventArgs
    {
        public int Pin1Attempts { get; internal set; }
        public int PUK1Attempts { get; internal set; }
        public int ErrorCode { get; internal set; }
    }

    public delegate void FacilityLockEventhandler(object sender, FacilityLockEventArgs e);

    public class FacilityLockEventArgs : EventArgs
    {
        public int ErrorCode { get; internal set; }
        public bool SIMLockEnabled { get; internal set; }
        public int PinAttemptsLeft { get; internal set; }
    }

    public delegate void SATUpdatedNotificationEventhandler(object sender, SATUpdatedNotificationEventArgs e);

    public class SATUpdatedNotificationEventArgs : EventArgs
    {
    }

    public delegate void RadioEventhandler(object sender, RadioEventArgs e);

    public class RadioEventArgs : EventArgs
    {
        public bool IsOn { get; internal set; }
        public int ErrorCode { get; internal set; }
    }

    public delegate void WirelessDisableStateChangedEventhandler(object sender, WirelessDisableStateChangedEventArgs e);

    public class WirelessDisableStateChangedEventArgs : EventArgs
    {
        public WirelessDisableState WirelessDisableState { get; internal set; }
    }

    public delegate void NetworkStatusEventhandler(object sender, NetworkStatusEventArgs e);

    public class NetworkStatusEventArgs : EventArgs
    {
        public bool HasService { get; internal set; }
        public RegistrationType Registration { get; internal set; }
        public ServiceType Service { get; internal set; }
        public string NetworkCode { get; internal set; }
        public string OperatorName { get; internal set; }
        public int ErrorCode { get; internal set; }
    }

    public delegate void RegistrationTypeChangedEventhandler(object sender, RegistrationTypeChangedEventArgs e);

    public class RegistrationTypeChangedEventArgs : EventArgs
    {
        public RegistrationType RegistrationType { get; internal set; }
    }

    public delegate void SignalStrengthEventhandler(object sender, SignalStrengthEventArgs e);

    public class SignalStrengthEventArgs : EventArgs
    {
        public int Bars { get; internal set; }
        public int ErrorCode { get; internal set; }
    }

    public delegate void PLMNsIdentifiedEventhandler(object sender, PLMNsIdentifiedEventArgs e);

    public class PLMNsIdentifiedEventArgs : EventArgs
    {
        public List<NetworkData> Networks { get; internal set; }
        public int ErrorCode { get; internal set; }
    }

    public delegate void PLMNSelectionModeEventhandler(object sender, PLMNSelectionModeEventArgs e);

    public class PLMNSelectionModeEventArgs : EventArgs
    {
        public int SelectionMode { get; internal set; }
        public int ErrorCode { get; internal set; }
    }

    public delegate void ManuelPLMNSelectionAllowedChangedEventhandler(object sender, ManuelPLMNSelectionAllowedChangedEventArgs e);

    public class ManuelPLMNSelectionAllowedChangedEventArgs : EventArgs
    {
        public bool IsAllowed { get; internal set; }
    }

    public delegate void ConnectionStatusEventhandler(object sender, ConnectionStatusEventArgs e);

    public class ConnectionStatusEventArgs : EventArgs
    {
        public ConnectionState State { get; internal set; }
        public string IPAddress { get; internal set; }
        public int ErrorCode { get; internal set; }
    }

    public delegate void ConnectionStatisticsEventhandler(object sender, ConnectionStatisticsEventArgs e);

    public class ConnectionStatisticsEventArgs : EventArgs
    {
        public ulong RxBytes { get; internal set; }
        public ulong TxBytes { get; internal set; }
        public ulong RxRate { get; internal set; }
        public ulong TxRate { get; internal set; }
        public ulong Milliseconds { get; internal set; }
    }

    public delegate void GenericUpdaterEventhandler(object sender, GenericUpdaterEventArgs e);

    public class GenericUpdaterEventArgs : EventArgs
    {
        public GenericUpdaterEventType Type { get; internal set; }
        public object Data { get; internal set; }
    }

    public delegate void ProfileStatusChangedEventhandler(object sender, ProfileStatusChangedEventArgs e);

    public class ProfileStatusChangedEventArgs : EventArgs
    {
        public ProfileStatus ProfileStatus { get; internal set; }
        public List<Profile> Profiles { get; internal set; }
        public int ErrorCode { get; internal set; }
    }

    public delegate void SMSRecivedEventhandler(object sender, SMSRecivedEventArgs e);

    public class SMSRecivedEventArgs : EventArgs
    {
        public SMSContent SMS { get; internal set; }
    }

    public delegate void SMSRecivedClassZeroEventhandler(object sender, SMSRecivedClassZeroEventArgs e);

    public class SMSRecivedClassZeroEventArgs : EventArgs
    {
        public string PhoneNumber { get; internal set; }
        public string Message { get; internal set; }
    }

    public delegate void SMSRecivedDeliveryReportEventhandler(object sender, SMSRecivedDeliveryReportEventArgs e);

    public class SMSRecivedDeliveryReportEventArgs : EventArgs
    {
        public int MessageReference { get; internal set; }
        public SMSDeliveryStatus Status { get; internal set; }
        public DateTime TimeStamp { get; internal set; }
    }

    public delegate void SMSSentEventhandler(object sender, SMSSentEventArgs e);

    public class SMSSentEventArgs : EventArgs
    {
        public int DeliveryReference { get; internal set; }
        public int MessageReference { get; internal set; }
        public int ErrorCode { get; internal set; }
    }

    public delegate void SMSMemoryFullEventhandler(object sender, SMSMemoryFullEventArgs e);

    public class SMSMemoryFullEventArgs : EventArgs
    {
        public SMSStorageStatus StorageStatus { get; internal set; }
    }

    public delegate void GPSStateChangedEventhandler(object sender, GPSStateChangedEventArgs e);

    public class GPSStateChangedEventArgs : EventArgs
    {
        public GpsState State { get; internal set; }
    }

    public delegate void GpsSuplConfigUpdatedEventhandler(object sender, GpsSuplConfigUpdatedEventArgs e);

    public class GpsSuplConfigUpdatedEventArgs : EventArgs
    {
        public ProfileStatus ProfileStatus { get; internal set; }
        public GpsSuplConfig SuplConfig { get; internal set; }
    }

    public delegate void GPSSuplNotifyEventhandler(object sender, GPSSuplNotifyEventArgs e);

    public class GPSSuplNotifyEventArgs : EventArgs
    {
        public int MessageID { get; internal set; }
        public GPSSuplNIMessageType MessageType { get; internal set; }
        public string RequestorIdText { get; internal set; }
        public string ClientNameText { get; internal set; }
    }

    public delegate void CertificateUnknownEventhandler(object sender, CertificateUnknownEventArgs e);

    public class CertificateUnknownEventArgs : EventArgs
    {
        public CertificateUnknownAppIdType AppId { get; internal set; }
        public int MessageID { get; internal set; }
    }

    public delegate void ProvisioningDocumentRecivedEventhandler(object sender, ProvisioningDocumentRecivedEventArgs e);

    public class ProvisioningDocumentRecivedEventArgs : EventArgs
    {
        public int MessageID { get; internal set; }
        public bool IsPinRequested { get; internal set; }
    }

    public delegate void UpgradeNotificationEventhandler(object sender, UpgradeNotificationEventArgs e);

    public class UpgradeNotificationEventArgs : EventArgs
    {
        public UpgradeInfo Info { get; internal set; }
    }

    public delegate void UpgradeResultEventhandler(object sender, UpgradeResultEventArgs e);

    public class UpgradeResultEventArgs : EventArgs
    {
        public UpgradeResult UpgradeResult { get; internal set; }
    }

    public delegate void UpgradeStatusChangeEventhandler(object sender, UpgradeStatusChangeEventArgs e);

    public class UpgradeStatusChangeEventArgs : EventArgs
    {
        public int FileProgress { get; internal set; }
        public int UpdateProgress { get; internal set; }
    }
}
