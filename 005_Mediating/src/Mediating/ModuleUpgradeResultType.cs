namespace Calvalin.Mbm.Modem.Definitions
{
    public enum ModuleUpgradeResultType
    {
        Activated,
        Confirmed,
        Notified
    }
}
