// Stand-in for the modem's device API (Calvalin.MBM, the device's own library, not part of this source):
// the enums of the device API that no file of the product declares. The other device enums stand in
// 005_Mediating/src/Mediating.

namespace Calvalin.MBM
{
    /// <summary>
    /// State of the data connection, as reported by the connection-status events: NoCallActive while the
    /// modem has service and no connection, Disconnected while it has none.
    /// </summary>
    public enum ConnectionState
    {
        Unknown = 0,
        Disconnected = 1,
        Connecting = 2,
        AquiringIP = 3,
        Activating = 4,
        Connected = 5,
        Disconnecting = 6,
        ActivationNeeded = 7,
        Failure = 8,
        InvalidConfiguration = 9,
        ROAMinReached = 10,
        NoCallActive = 11,
        NotConnected = NoCallActive,
        ToggleDisconnect = Disconnecting,
        MBM_DEVICE_READY = NoCallActive,
        MBM_SYSTEM_CONNECTED = AquiringIP,
        MBM_CONTEXT_ACTIVE = Activating,
        MBM_CONNECTED_PACKET_SESSION = Connected,
    }

    /// <summary>When the modem connects by itself.</summary>
    public enum ConnectionMode
    {
        NEVER_CONNECT = 0,
        ALWAYS_CONNECT = 1,
        HOME_ONLY = 2,
        Manual = NEVER_CONNECT,
        OnDemand = ALWAYS_CONNECT,
        Automatic = ALWAYS_CONNECT,
        InternetAutomatically = HOME_ONLY,
    }

    public enum ConnectionType
    {
        Standard = 0,
    }

    /// <summary>Result codes of the device API; each value is the Errors code of the same meaning.</summary>
    public enum ErrorCodes
    {
        SUCCESS = 0,
        MBM_INI_FILE_ERROR = 1001,
        MBM_CONNECTION_TERMINATED = 1003,
        MBM_DEVICE_NOT_RESPONDING = 1101,
        MBM_PIN2 = 1208,
        MBM_NO_PRIMARY_PROFILE_ACTIVE = 1300,
        MBM_PROFILE_PRIMARY = 1301,
        MBM_INTERNAL_PROCESSING_ERROR = 1806,
        MBM_DEVICE_INIT_TIMEOUT = 1809,
        MBM_POINTER_UNINITIALIZED = 1810,
    }

    public enum DeviceState
    {
        DEVICE_NOT_INSERTED = 0,
        DEVICE_INITIALIZING = 1,
        DEVICE_READY = 2,
    }

    public enum CertificateUnknownAppIdType
    {
        SUPL = 0,
    }

    public enum SimType
    {
    }

    /// <summary>Availability of a network found by a PLMN search (NetworkData.availability).</summary>
    public enum Availability
    {
        Unknown = 0,
        Available = 1,
        Home = 2,
        Forbidden = 3,
    }
}
