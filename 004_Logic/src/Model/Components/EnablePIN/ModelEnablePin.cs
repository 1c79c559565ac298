/*
 * Declares the SIM PIN lock toggle. It keeps a GUI-side lock flag apart from SimLockEnabled,
 * together with change and valid-input flags, the entered PIN, an error text and RejectChanges.
 */
using System.Windows;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Framework;
using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.ModelComponent
{
    internal interface IEnablePinComponent : IModelComponent
    {
        // property related functionality
        string EnableDisablePinCode { get; set; }
        string ErrorText { get; set; }
        bool GuiSimLockEnabled { get; set; }
        bool SimLockEnabled { get; set; }
        bool SimLockHasChanged { get; set; }
        bool SimLockHasChangedAndValidInput { get; set; }
        void RejectChanges();
    }
}
