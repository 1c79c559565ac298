/*
 * Defines StatusWindow, InfoControl and Disconnect, valued 0, 1 and 2.
 */
namespace Calvalin.Mbm.Converters
{
    internal enum ModuleStateInUserControl
    {
        StatusWindow,
        InfoControl,
        Disconnect
    }
}
