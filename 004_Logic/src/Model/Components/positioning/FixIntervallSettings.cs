using Calvalin.Mbm.Core;
using Calvalin.Mbm.Framework;
using Calvalin.Mbm.ModelObject;
using Calvalin.Mbm.SettingsManager;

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
