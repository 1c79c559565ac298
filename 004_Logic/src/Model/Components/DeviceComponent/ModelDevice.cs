using System;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Framework;
using Calvalin.MBM;
using Calvalin.Mbm.Message;

namespace Calvalin.Mbm.ModelComponent
{
    public interface IDeviceComponent : IModelComponent
    {
        IWMCustomization Customization { get; }        
        IDevice Interface { get; }
        WMMessage Message { get; }
        
        string DriverPackageVersion { get; set; }
        
        string FirmwareBuildDate { get; set; }
        string FirmwareCustomization { get; set; }
        string FirmwareVersion { get; set; }
        
        string Model { get; set; }
        string SerialNumber { get; set; }
        string Version { get; set; }
        
        /// <summary>
        /// Gets the is modem state from locked to unlocked.
        /// </summary>
        bool IsModuleStateFromLockedToUnlocked(ModuleState NewState, ModuleState OldState);
        
        /// <summary>
        /// Gets the is modem state from no service to service.
        /// </summary>
        bool IsModuleStateFromNoServiceToService(ModuleState NewState, ModuleState OldState);
        
        /// <summary>
        /// Gets the is modem state from not communicating to communicating.
        /// </summary>
        bool IsModuleStateFromNotCommunicatingToCommunicating(ModuleState NewState, ModuleState OldState);
        /// <summary>
        /// Like the three checks above, this takes the new state first and the old state second.
        /// Passing them in the other order tests the reverse transition.
        /// </summary>
        bool IsModuleStateFromCommunicatingToNoContact(ModuleState NewState, ModuleState OldState);
        bool IsRadioOn { get; set;}

        /// <summary>
        /// Gets a value indicating whether this instance is module communicating.
        /// </summary>
        bool IsSystemCommunicating { get; set; }
        
        /// <summary>
        /// ModuleState is settable, and the ModuleStateUpdated event is declared separately below.
        /// The interface itself does not tie a set to a raise.
        /// </summary>
        ModuleState ModuleState { get; set; }
        
        event Calvalin.Mbm.Modem.ModuleStateUpdatedEventHandler ModuleStateUpdated;

        LockType SimLockState { get; set; }
        
        /// <summary>
        /// Uses the plain EventHandler shape, so no ping data is carried in the arguments.
        /// </summary>
        event EventHandler SystemPingElapsed;
        /// <summary>
        /// Interface at the top of this type is read-only, and this call is the only member here
        /// that sets it up.
        /// </summary>
        void InitializeInterface();
    }
}
