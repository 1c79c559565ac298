using System;

namespace Calvalin.Mbm.Modem.Definitions
{
    [Serializable]
    public enum EventType
    {
        DeviceInsertedEvent,
        DeviceCommunicatingEvent,
        ConnectionStatusEvent,
        ConnectionStatisticsEvent,
        SIMLockStatusEvent,
        SIMUnlockEvent,
        SIMUnlockRetryEvent,
        FacilityLockEvent,
        RadioEvent,
        SignalStrengthEvent,
        NetworkStatusEvent,
        PLMNsIdentifiedEvent,
        PLMNSelectionModeEvent,
        GPSDeviceFoundEvent,
        GPSStatusEvent,
        GPSModeChangedEvent,
        SMSRecivedEvent,
        SMSSentEvent,
        SMSMemoryFullEvent,
        ProfileStatusChangedEvent,
        SMSRecivedDeliveryReportEvent,       
        SMSRecivedClassZeroEvent,
        SMSRecivedPDUEvent,
        WirelessDisableStateChanged,
        GpsSuplNotify,
        GpsStateChangedEvent,
        ManuellPLMNSelectionAllowedChanged,
        SATUpdatedNotification,
        CertificateUnknown,
        GenericUpdaterEvent,
        ProvisioningDocumentRecivedEvent,
        GpsSuplConfigUpdatedEvent,
        ChannelUpdate,
        SIMInsertedEvent,
        PSRegistrationTypeChangedEvent,
        CSRegistrationTypeChangedEvent,
        AssistedGpsDataEvent
    }
}
