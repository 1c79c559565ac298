namespace Calvalin.Mbm.Positioning
{
    /// <summary>
    /// The settings page the GPS utility shows first (the positioning user state's SelectedSettingsTab):
    /// the standalone page when the device supports no assisted GPS, else the assisted GPS page.
    /// </summary>
    public enum SettingsTabType
    {
        Standalone = 0,
        AGPS = 1,
    }
}
