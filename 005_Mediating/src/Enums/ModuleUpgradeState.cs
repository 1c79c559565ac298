namespace Calvalin.Mbm.Enums
{
    /// <summary>
    /// Progress of a module upgrade in the module updater.
    /// </summary>
    public enum ModuleUpgradeState
    {
        NotStarted = 0,
        InProgress = 1,
        UpgradeComplete = 2,

        UpgradeNeeded = NotStarted,
        AvailableUpdates = NotStarted,
        Upgrading = InProgress,
        UpdateInProgress = InProgress,
        UPGRADE_COMPLETE = UpgradeComplete,
        Completed = UpgradeComplete,
        UpdateReady = UpgradeComplete,
    }
}
