using System;
using Calvalin.Mbm.Enums;

namespace Calvalin.Mbm.Modem
{
    /// <summary>
    /// Handler of IDeviceComponent.ModuleStateUpdated.
    /// </summary>
    public delegate void ModuleStateUpdatedEventHandler(object sender, ModuleStateUpdatedEventArgs e);

    /// <summary>
    /// The module state before and after a change of IDeviceComponent.ModuleState.
    /// </summary>
    public class ModuleStateUpdatedEventArgs : EventArgs
    {
        public ModuleStateUpdatedEventArgs(ModuleState oldValue, ModuleState newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public ModuleState OldValue { get; private set; }

        public ModuleState NewValue { get; private set; }
    }
}
