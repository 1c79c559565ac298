namespace Calvalin.Mbm.Enums
{
    /// <summary>
    /// IP version of the SUPL server address. Stored as a number in the GPS settings.
    /// </summary>
    public enum IpType
    {
        IPv4 = 0,
        IPv6 = 1,

        IPV4_TYPE = IPv4,
        IPV6_TYPE = IPv6,
    }
}
