using System;

namespace Calvalin.Mbm.Modem.Definitions
{
    [Serializable]
    public enum GenericUpdaterEventType
    {
        AutoConnect,
        SMSArrived,
        IPAddressChanged,
        IPAddress,
        DNSAddress,
        DNSAddressChanged,
        UnsolicitedAtCommand,
        IPv6IPAddressChanged,
        IPv6DNSAddressChanged,
        IPv6IPAddress,
        IPv6DNSAddress
    }
}
