/*
 * Exposes the SIM's identifiers, phone number, service center and PIN state, nested components for
 * changing and enabling the PIN, unlock-code validation per LockType and error-number-to-text
 * lookup.
 */
using System;
using System.ComponentModel;
using Calvalin.MBM;

namespace Calvalin.Mbm.ModelComponent
{
    /// <summary>
    /// The handler takes no arguments, so subscribers learn only that something changed and must
    /// reread the properties.
    /// </summary>
    public delegate void SIMComponentChangedEventHandler ();

    internal interface ISimComponent : IModelComponent, INotifyPropertyChanged, System.Windows.Input.ICommand, IDisposable
    {
        event SIMComponentChangedEventHandler SIMComponentChanged;

        IChangePinComponent ChangePin { get; }
        IEnablePinComponent EnablePin { get; }

        string ErrorText { get; set; }
        string ICCID { get; set; }
        string IMSI { get; set; }
        string MNC { get; set; }
        string PhoneNumber { get; set; }
        string PinCode { get; set; }
        string ServiceCenter { get; set; }
        bool IsPinCodeValid { get; set; }
        int PinAttemptsLeft { get; set; }
        bool ValidateUnlockCode(string p, LockType lockType);
        string GetErrorText(int err);
    }
}
