// Stand-in for the IPv6 data holder of the modem's device library (Calvalin.Mbm.Device, not part of this
// source): it holds the IPv6 address and DNS addresses of the modem's connection. The stand-in modem has
// no IPv6 connection, so it holds none: the addresses are empty and GetIPAddress answers NOT_CONNECTED.

using Calvalin.MBM;

namespace Calvalin.Mbm.Device
{
    public class IPv6DataHolder
    {
        private static readonly IPv6DataHolder mInstance = new IPv6DataHolder();

        private IPv6DataHolder()
        {
            IPv6IPAddress = string.Empty;
            IPv6lastDNSAddress1 = string.Empty;
            IPv6lastDNSAddress2 = string.Empty;
        }

        public static IPv6DataHolder Instance
        {
            get { return mInstance; }
        }

        public string IPv6IPAddress { get; private set; }

        public string IPv6lastDNSAddress1 { get; private set; }

        public string IPv6lastDNSAddress2 { get; private set; }

        public string GetIPAddress(ref int error)
        {
            error = IPv6IPAddress.Length == 0 ? (int)Errors.NOT_CONNECTED : (int)Errors.SUCCESS;
            return IPv6IPAddress;
        }

        public int GetDNSAddress(ref string dns1, ref string dns2)
        {
            dns1 = IPv6lastDNSAddress1;
            dns2 = IPv6lastDNSAddress2;
            return dns1.Length == 0 ? (int)Errors.NOT_CONNECTED : (int)Errors.SUCCESS;
        }
    }
}
