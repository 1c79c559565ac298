namespace Calvalin.Mbm.Enums
{
    /// <summary>
    /// Folder of an SMS in the SMS utility. Stored as a number in the SMS store ("Status").
    /// </summary>
    public enum SMSGuiStatus
    {
        SMSGUI_INBOX = 0,
        SMSGUI_DRAFTS = 1,
        SMSGUI_OUTBOX = 2,
        SMSGUI_SENT = 3,
        SMSGUI_OUTBOX_DEL = 4,
        SMSUnlocked = 5,

        // A new SMS object (received, read from the SIM) is in the inbox: its folder is the default value.
        None = SMSGUI_INBOX,
        Inbox = SMSGUI_INBOX,
        READ = SMSGUI_INBOX,
        SMS_INCOMING = SMSGUI_INBOX,

        Drafts = SMSGUI_DRAFTS,
        Draft = SMSGUI_DRAFTS,
        DRAFT = SMSGUI_DRAFTS,
        SAVEDDRAFT = SMSGUI_DRAFTS,

        Outbox = SMSGUI_OUTBOX,
        OUTBOX = SMSGUI_OUTBOX,
        SENDING = SMSGUI_OUTBOX,
        Failed = SMSGUI_OUTBOX,
        Status = SMSGUI_OUTBOX,

        Sent = SMSGUI_SENT,
        SENT = SMSGUI_SENT,

        // Trash: deleted, but still in the store.
        Trash = SMSGUI_OUTBOX_DEL,
        Deleted = SMSGUI_OUTBOX_DEL,
        SMS_DELETED = SMSGUI_OUTBOX_DEL,
        DeletedFromVisualBox = SMSGUI_OUTBOX_DEL,
    }
}
