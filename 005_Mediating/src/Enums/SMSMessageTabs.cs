namespace Calvalin.Mbm.Enums
{
    /// <summary>
    /// Folder tabs of the messages tab of the SMS utility (index of MessagingUserState.SelectedMessageTab).
    /// </summary>
    public enum SMSMessageTabs
    {
        MESSAGES_RECEIVED = 0,
        MESSAGES_DRAFTS = 1,
        MESSAGES_UNSENT = 2,
        MESSAGES_SENT = 3,
        MESSAGES_TRASH = 4,

        Inbox = MESSAGES_RECEIVED,
        Incoming = MESSAGES_RECEIVED,
        Drafts = MESSAGES_DRAFTS,
        SaveDraft = MESSAGES_DRAFTS,
        Outbox = MESSAGES_UNSENT,
        OutBox = MESSAGES_UNSENT,
        Status = MESSAGES_UNSENT,
        Sent = MESSAGES_SENT,
        Trash = MESSAGES_TRASH,
    }
}
