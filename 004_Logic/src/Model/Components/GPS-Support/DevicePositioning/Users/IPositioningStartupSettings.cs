/*
 * Declares GPS startup settings: auto sensing and start-at-startup flags, stored value lookup by
 * name, and RejectChanges.
 */
using System.Windows;
using Calvalin.Mbm.Framework;

namespace Calvalin.Mbm.ModelComponent
{
    internal interface IPositioningStartupSettings : IModelComponent
    {
        bool IsAutoSensingEnabled { get; set; }
        bool StartGpsAtStartup { get; set; }

        string GetStoredValue(string name);
        void RejectChanges();
    }
}
