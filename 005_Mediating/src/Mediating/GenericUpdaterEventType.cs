/*
 * Serializable event kinds implicitly numbered 0 to 10, followed by aliases.
 */
using System;

namespace Calvalin.MBM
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
        /// <summary>
        /// Inserting or reordering members above this one shifts every later implicit value, which
        /// changes what stored or serialized numbers mean.
        /// </summary>
        IPv6DNSAddress,
        EVENT_CONNECTION = AutoConnect,
        IP_ADDRESS_UPDATE = IPAddressChanged,
        NETWORK_PARAMETER_UPDATE = DNSAddressChanged,
        evtPollUnsolicited = UnsolicitedAtCommand,
        IPV6_IP_ADDRESS_UPDATE = IPv6IPAddressChanged,
        IPV6_NETWORK_PARAMETER_UPDATE = IPv6DNSAddressChanged,
    }
}
