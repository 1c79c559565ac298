/*
 * Groups the GPS settings sub-components (fix interval, mode, startup and SUPL) with named integer
 * interval choices, the GPS message and one RejectAllChanges.
 */
using System.Collections.Generic;
using Calvalin.Mbm.Message;

namespace Calvalin.Mbm.ModelComponent
{
    internal interface IGpsConfigObject: IModelComponent
    {
        IFixIntervallSettings FixInterval { get; }

        Dictionary<string, int> Intervals { get; }

        GpsMessage Message { get; }

        IPositioningModeSettings Mode { get; }

        IPositioningStartupSettings Startup { get; }

        ISuplConfig SuplConfig { get; }

        void RejectAllChanges();
    }
}
