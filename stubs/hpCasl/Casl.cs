// Stand-in for HP's CASL library (namespace hpCasl, HP's own .NET assembly, not part of this source): the
// library and platform information HpCaslComponent logs, and the WWAN presence HpCaslCommunication reads.

namespace hpCasl
{
    public static class Casl
    {
        public static string Fullname { get { return "hpCasl stand-in"; } }
        public static string Version { get { return "0.0.0.0"; } }
        public static string FileVersion { get { return "0.0.0.0"; } }
        public static string Location { get { return typeof(Casl).Assembly.Location; } }
    }

    public static class Platform
    {
        public static string MachineID { get { return "0000"; } }
        public static string ModelName { get { return "Stand-in"; } }
        public static string Family { get { return "Stand-in"; } }
        public static string Manufacturer { get { return "Hewlett-Packard"; } }
        public static string BIOSReleaseDate { get { return "01/01/2011"; } }
        public static string BIOSVersionLong { get { return "0.00"; } }
        public static string BIOSVersionShort { get { return "0.00"; } }
        public static bool IsPortable { get { return true; } }
        public static bool IsTablet { get { return false; } }
        public static string SerialNumber { get { return "0000"; } }
        public static string ProcessorName { get { return "Stand-in"; } }
        public static string SKUNumber { get { return "0000"; } }
        public static string TotalMemory { get { return "0"; } }
        public static string UMAMemory { get { return "0"; } }
        public static string AssetTag { get { return ""; } }
        public static string KBCVersion { get { return "0.00"; } }
        public static string UUID { get { return "00000000-0000-0000-0000-000000000000"; } }
    }

    public static class Wireless
    {
        public static class WWAN
        {
            public static bool Present { get { return true; } }
        }
    }
}
