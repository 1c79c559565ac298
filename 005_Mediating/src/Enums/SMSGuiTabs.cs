namespace Calvalin.Mbm.Enums
{
    /// <summary>
    /// Main tabs of the SMS utility (index of MessagingUserState.SelectedTab).
    /// </summary>
    public enum SMSGuiTabs
    {
        None = -1,
        Messages = 0,
        NewMessage = 1,
        Contacts = 2,
        SMSSettings = 3,
        Search = 4,
        History = 5,
        Statistic = 6,
        MoveMessage = 7,

        SMS = Messages,
        MESSAGINGTAB = Messages,
        Inbox = Messages,
        New = NewMessage,
        PhoneBook = Contacts,
        Settings = SMSSettings,
    }
}
