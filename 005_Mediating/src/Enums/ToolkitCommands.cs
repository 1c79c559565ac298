namespace Calvalin.Mbm.Enums
{
    /// <summary>
    /// Commands the SIM toolkit view passes to the SIM toolkit component.
    /// </summary>
    public enum ToolkitCommands
    {
        CancelCommand = 0,
        BackCommand = 1,
    }
}
