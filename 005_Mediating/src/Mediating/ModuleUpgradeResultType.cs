/*
 * Upgrade outcomes with values 0 to 3; GenericError's explicit 3 matches its implicit position,
 * and the other names alias these four.
 */
namespace Calvalin.MBM
{
    public enum ModuleUpgradeResultType
    {
        Activated,
        Confirmed,
        Notified,
        GenericError = 3,
        Success = Activated,
        NoActivationNeeded = Activated,
        SUCCESSFUL_UPGRADE_COMPLETE = Activated,
        RebootExpected = Confirmed,
        UpgradeSucceededNeedingReboot = Confirmed,
        ActivationNeeded = Confirmed,
        ActivationInitiated = Notified,
        Failure = GenericError,
    }
}
