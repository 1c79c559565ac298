/*
 * Edits the GPS SUPL settings: enabling, network-initiated requests, SLP address, APN and
 * credentials, with auto-configuration flags. Values move in and out as a whole through the
 * GpsSuplConfig struct, and RejectChanges discards edits.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Calvalin.Mbm.Enums;
using Calvalin.MBM;

namespace Calvalin.Mbm.ModelComponent
{
    internal interface ISuplConfig : IModelComponent, INotifyPropertyChanged, System.Windows.Input.ICommand, IDisposable
    {
        Dictionary<IpType, string> Ipv4OrIpv6List { get; }
        /// <summary>
        /// Keyed by bool, so it holds at most two entries.
        /// </summary>
        Dictionary<bool, string> YesNoList { get; }

        IpType SelectedIpType { get; set; }

        bool AllowNetworkInitiatedSupl { get; set; }
        string APN { get; set; }
        string AuthenticationProtocols { get; set; }
        bool EnableSupl { get; set; }
        bool IsAutoConfig { get; set; }
        bool IsSlpAddressAutoConfig { get; set; }
        string Password { get; set; }
        string SLPAddress { get; set; }
        string UserName { get; set; }

        GpsSuplConfig GetGpsSuplConfigStruct();

        void RejectChanges();

        void SetGpsSuplConfigStruct(GpsSuplConfig config);
    }
}
