namespace Calvalin.Mbm
{
    /// <summary>
    /// Result of IUserMessage.Show: the button the user pressed.
    /// </summary>
    public enum MbmDialogResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No,
        Save,
        Change,
        Ok = OK,
        YES = Yes,
        NO = No,
    }
}
