/*
 * Declares the GPS fix interval: one integer setting with defaults, stored value lookup by name,
 * and RejectChanges.
 */
using Calvalin.Mbm.Framework;
using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.ModelComponent
{
    internal interface IFixIntervallSettings : IModelComponent
    {
        int GpsFixInterval { get; set; }

        void SetDefaultSettings();
        string GetStoredValue(string name);
        void RejectChanges();
    }
}
