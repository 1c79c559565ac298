/*
 * Holds string constants naming commands of the SMS and phone-book components. Each value is
 * spelled exactly like its constant, so a command compared by string matches the identifier that
 * produced it.
 */
namespace Calvalin.Mbm
{
    /// <summary>
    /// Command parameters of the messaging components and the model events
    /// of the SMS notification.
    /// </summary>
    public static class CommandConstants
    {
        public const string OpenPhoneBookToPickContacts = "OpenPhoneBookToPickContacts";
        public const string SendSms = "SendSms";
        public const string SaveNewSmsAsDraft = "SaveNewSmsAsDraft";
        public const string ClearNewSms = "ClearNewSms";
        /// <summary>
        /// The three AddContactsFromPhoneBookToSms constants name the Ok, Cancel and Clear outcomes
        /// of picking contacts from the phone book for a new SMS.
        /// </summary>
        public const string AddContactsFromPhoneBookToSmsOk = "AddContactsFromPhoneBookToSmsOk";
        public const string AddContactsFromPhoneBookToSmsCancel = "AddContactsFromPhoneBookToSmsCancel";
        public const string AddContactsFromPhoneBookToSmsClear = "AddContactsFromPhoneBookToSmsClear";
        public const string SynchronizeSmsNotification = "SynchronizeSmsNotification";
        public const string CloseSmsNotification = "CloseSmsNotification";
        public const string CloseMessage = "CloseMessage";
    }
}
