using System.Security.Principal;

namespace Calvalin.Mbm.Security
{
    /// <summary>
    /// The utilities are not used on Windows guest accounts.
    /// </summary>
    public static class WindowsGuestAccount
    {
        /// <summary>
        /// Checks if the current user is a guest; if so the user is told that the
        /// application is not used on guest accounts.
        /// </summary>
        /// <returns>True if the current user is a guest.</returns>
        public static bool IsWindowsGuestAccount()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            bool isGuest = identity.IsGuest || new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Guest);
            if (isGuest)
            {
                Calvalin.Mbm.Message.Message message = MbmPresentation.MbmMessage.ModemMessage;
                MbmPresentation.UserMessage.ShowBuiltInMsgBox(message.NotUsedOnGuestAccounts, message.AccessDenied, MbmMessageBoxButton.OK);
            }
            return isGuest;
        }
    }
}
