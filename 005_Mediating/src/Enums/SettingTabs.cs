namespace Calvalin.Mbm.Enums
{
    /// <summary>
    /// Tabs of the settings tab of the Wireless Manager (index of the modem user state's SelectedSettingsTab).
    /// </summary>
    public enum SettingTabs
    {
        Sim = 0,
        Profiles = 2,
        Network = 3,
        Wirelessmanagersettings = 4,
        OperatorSettings = 5,
        License = 6,
        Activation = 7,
    }
}
