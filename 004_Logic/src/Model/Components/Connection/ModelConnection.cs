/*
 * Declares the data connection component that IWirelessManagerModel exposes as Connection. It
 * groups statistics and configuration sub-components with the connection state, IPv4 and IPv6
 * addresses and DNS servers, and a ToggleConnection command.
 */
using System.Windows;
using Calvalin.Mbm.Framework;
using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.ModelComponent
{
    internal interface IConnectionComponent : IModelComponent
    {
        IConnectionStatistics Statistics { get; }

        IConnectionConfiguration Config { get; }
 
        bool Connected { get; set; }

        MBM.ConnectionState ConnectionState { get; set; }

        string NetworkDNS1 { get; set; }
        string NetworkDNS2 { get; set; }

        string NetworkIP { get; set; }

        void ToggleConnection();
        string IPv6NetworkDNS1 { get; set; }
        string IPv6NetworkDNS2 { get; set; }
        string IPv6NetworkIP { get; set; }
    }
}
