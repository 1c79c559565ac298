// Stand-in for HP's CASL library (namespace hpCasl, HP's own .NET assembly, not part of this source): the
// commands and events of the wireless part. It holds one WWAN device in memory (radio on, all switches on,
// on AC power): Command.Get("Wireless.GlobalChanged") answers the device list as CASL's XML, and
// Command.Set("Wireless.SetDeviceState") switches the WWAN radio and raises "Wireless.GlobalChanged" to the
// registered handlers, synchronously, as CASL does when the state changes.

using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace hpCasl
{
    public static class Event
    {
        private static readonly Dictionary<string, List<CaslEventHandler>> mHandlers = new Dictionary<string, List<CaslEventHandler>>();

        public static enReturnCode Register(string name, enEventType type, CaslEventHandler handler)
        {
            lock (mHandlers)
            {
                if (!mHandlers.ContainsKey(name))
                {
                    mHandlers[name] = new List<CaslEventHandler>();
                }
                mHandlers[name].Add(handler);
            }
            return enReturnCode.CASL_OK;
        }

        internal static void Raise(string name, object data)
        {
            List<CaslEventHandler> handlers;
            lock (mHandlers)
            {
                if (!mHandlers.ContainsKey(name))
                {
                    return;
                }
                handlers = new List<CaslEventHandler>(mHandlers[name]);
            }
            foreach (CaslEventHandler handler in handlers)
            {
                handler(null, new CaslEventArgs(data));
            }
        }
    }

    public static class Command
    {
        private const string GlobalChanged = "Wireless.GlobalChanged";
        private const string SetDeviceState = "Wireless.SetDeviceState";
        private static readonly XNamespace Ns = "schemas-hp-com.casl";
        private static readonly object mLock = new object();
        private static bool mIsWwanOn = true;
        private static string mPowerSource = "AC";

        public static enReturnCode Get(string name, ref object data)
        {
            if (name != GlobalChanged)
            {
                return enReturnCode.CASL_WIRELESS_E_CMD_FAILED;
            }
            data = GetGlobalDeviceInfo();
            return enReturnCode.CASL_OK;
        }

        public static enReturnCode Set(string name, XmlDocument input)
        {
            if (name != SetDeviceState || input == null)
            {
                return enReturnCode.CASL_WIRELESS_E_CMD_FAILED;
            }
            XElement data = XElement.Parse(input.OuterXml).Element(Ns + "Input").Element(Ns + "Data");
            string requested = (string)data.Element(Ns + "RequestedState");
            if (requested != "on" && requested != "off")
            {
                return enReturnCode.CASL_WIRELESS_E_CMD_FAILED;
            }
            lock (mLock)
            {
                mIsWwanOn = requested == "on";
                if (!string.IsNullOrEmpty((string)data.Element(Ns + "PowerSource")))
                {
                    mPowerSource = (string)data.Element(Ns + "PowerSource");
                }
            }
            Event.Raise(GlobalChanged, GetGlobalDeviceInfo());
            return enReturnCode.CASL_OK;
        }

        private static XmlDocument GetGlobalDeviceInfo()
        {
            XElement info;
            lock (mLock)
            {
                string state = mIsWwanOn ? "on" : "off";
                info = new XElement(Ns + "WirelessGlobalDeviceInfo",
                    new XElement(Ns + "Device",
                        new XElement(Ns + "TechnologyType", "WWAN"),
                        new XElement(Ns + "CurrentState", state),
                        new XElement(Ns + "LastRequestedState",
                            new XElement(Ns + "WMI", state),
                            new XElement(Ns + "F10", "on"),
                            new XElement(Ns + "HardwareButton", "on")),
                        new XElement(Ns + "WWANFeatures",
                            new XElement(Ns + "SIMCardAccess", "false")),
                        new XElement(Ns + "PowerSource", mPowerSource)));
            }
            XmlDocument document = new XmlDocument();
            document.LoadXml(info.ToString());
            return document;
        }
    }
}
