/*
 * Identifies dialogs by value; None is 0 and the default.
 */
namespace Calvalin.Mbm
{
    public enum MbmDialogIdentifier
    {
        None,
        ConnectWhileRoaming,
        ImportContacts,
        CloseMainWindow,
        ExitApplication,
        /// <summary>
        /// The aliases reuse existing values, so ExitWirelessManagerDialog equals CloseMainWindow
        /// (3).
        /// </summary>
        ExitWirelessManagerDialog = CloseMainWindow,
        CopyContactsFromSim = ImportContacts,
        WMRoamingMessageDialog = ConnectWhileRoaming,
    }
}
