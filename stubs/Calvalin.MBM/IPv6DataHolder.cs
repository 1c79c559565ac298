// Stand-in for the IPv6 data holder of the modem's device library (Calvalin.Mbm.Device, not part of this
// source): the IPv6 address and DNS addresses of the modem's connection. It answers from the stand-in modem:
// while it is connected, the IPv6 addresses of ModemStandInSettings; otherwise none and NOT_CONNECTED.

using Calvalin.MBM;

namespace Calvalin.Mbm.Device
{
    public class IPv6DataHolder
    {
        private static readonly IPv6DataHolder mInstance = new IPv6DataHolder();

        private IPv6DataHolder()
        {
        }

        public static IPv6DataHolder Instance
        {
            get { return mInstance; }
        }

        public string IPv6IPAddress
        {
            get { return IsConnected ? Calvalin.MBM.Device.StandIn.Settings.IPv6Address : string.Empty; }
        }

        public string IPv6lastDNSAddress1
        {
            get { return IsConnected ? Calvalin.MBM.Device.StandIn.Settings.IPv6Dns1 : string.Empty; }
        }

        public string IPv6lastDNSAddress2
        {
            get { return IsConnected ? Calvalin.MBM.Device.StandIn.Settings.IPv6Dns2 : string.Empty; }
        }

        public string GetIPAddress(ref int error)
        {
            string address = IPv6IPAddress;
            error = address.Length == 0 ? (int)Errors.NOT_CONNECTED : (int)Errors.SUCCESS;
            return address;
        }

        public int GetDNSAddress(ref string dns1, ref string dns2)
        {
            dns1 = IPv6lastDNSAddress1;
            dns2 = IPv6lastDNSAddress2;
            return dns1.Length == 0 ? (int)Errors.NOT_CONNECTED : (int)Errors.SUCCESS;
        }

        private static bool IsConnected
        {
            get
            {
                int error = 0;
                return Calvalin.MBM.Device.StandIn.GetConnectionState(ref error) == ConnectionState.Connected;
            }
        }
    }
}
