/*
 * Declares the SIM PIN change component. It holds the old PIN, the new PIN and the repeated new
 * PIN as strings, with an error text and two readiness flags, and ChangePinCode takes all three
 * PINs and returns a bool.
 */
using System.Windows;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Framework;
using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.ModelComponent
{
    internal interface IChangePinComponent : IModelComponent
    {
        // property related functionality
        string ChangePin { get; set; }
        string ChangePinNew { get; set; }
        string ChangePinNewTest { get; set; }
        string ErrorText { get; set; }
        bool IsOkToChangePin { get; set; }
        bool IsOkToCleanPin { get; set; }

        // Command related functionality
        bool ChangePinCode(string p_oldPin, string p_newPin, string p_newPinTest);
    }
}
