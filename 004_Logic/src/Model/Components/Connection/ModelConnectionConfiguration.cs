/*
 * Declares the connection and radio settings edited from the GUI. The settings fall into three
 * groups: connection, radio and auto connection mode. Each group has a Has...Changed flag, an
 * ...NotDefault flag and its own Reject method. The radio group also has ApplyRadioConfig and an
 * IsApplyingRadioConfig flag. HasBasicSettingsChanged stands apart from the three groups.
 */
using System.Collections.Generic;
using System.Windows;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Framework;
using Calvalin.Mbm.Modem;
using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.ModelComponent
{
    internal interface IConnectionConfiguration : IModelComponent
    {
        bool HasBasicSettingsChanged { get; set; }
        bool HasConnectionChanged { get; set; }
        bool HasRadioChanged { get; set; }

        bool IsAutoConnectAfterSleepOn { get; set; }
        bool IsAutoConnectAllowed { get; set; }
        bool IsAutoConnectOn { get; set; }
        bool IsAutoStart { get; set; }
        bool IsConnectionNotDefault { get; set; }
        bool IsRadioNotDefault { get; set; }
        bool IsRadioStateOn { get; set; }

        bool IsSleepRadioStateOn { get; set; }

        bool IsKeepRadioStateDuringShutdownOn { get; set; }
        
        bool IsApplyingRadioConfig { get; set; }

        /// <summary>
        /// Used to determinf aspecific auto connect sitaution 
        /// </summary>
        bool IsRatRecentlyChanged { get; set; }

        MBM.ConnectionMode AutoConnectionMode { get; set; }
        
        bool HasAutoConnectionModeChanged { get; set; }
        
        bool IsAutoConnectionModeNotDefault { get; set; }

        MBM.RadioMode RAT { get; set; }

        /// <summary>
        /// The four dictionaries feed selection lists. The two bool-keyed ones hold at most two
        /// entries, one for true and one for false. RATList and AutoConnectionModeList map each
        /// display string to exactly one enum value.
        /// </summary>
        Dictionary<bool, string> EnableDisableList { get; }

        Dictionary<string, MBM.RadioMode> RATList { get; }

        Dictionary<bool, string> YesNoList { get; }

        Dictionary<string, MBM.ConnectionMode> AutoConnectionModeList { get; }

        /// <summary>
        /// Occurs when [sleep radio state changed].
        /// </summary>
        event SleepRadioStateChangedEventHandler SleepRadioStateChanged;

        /// <summary>
        /// Rejects the connection config.
        /// </summary>
        void RejectConnectionConfig();

        /// <summary>
        /// Rejects the radio config.
        /// </summary>
        void RejectRadioConfig();

        /// <summary>
        /// Rejects the auto connection mode config.
        /// </summary>
        void RejectAutoConnectionModeConfig();

        /// <summary>
        /// This is the only apply method here; the connection and auto connection mode groups have
        /// reject methods but no apply counterpart in this interface.
        /// </summary>
        void ApplyRadioConfig();
    }
}
