/*
 * Lists six notification kinds; ShowNotification is 0, so it is the default value.
 */
namespace Calvalin.Mbm.Converters
{
    internal enum Notification
    {
        ShowNotification,
        ShowGpsNotSupported,
        ShowModuleNotCommunicating,
        ShowModuleInitializing,
        ShowModuleRestart,
        ShowModuleNotRestarting
    }
}
