namespace Calvalin.Mbm
{
    /// <summary>
    /// OK is zero, so an unassigned field of this type means OK.
    /// </summary>
    public enum MbmMessageBoxButton
    {
        /// <summary>
        /// The message box displays an OK button.
        /// </summary>
        OK,

        /// <summary>
        /// The message box displays an OK and a Cancel button.
        /// </summary>
        OKCancel,

        /// <summary>
        /// The message box displays Abort, Retry, and Ignore buttons.
        /// </summary>
        AbortRetryIgnore,

        /// <summary>
        /// The message box displays Yes, No, and Cancel buttons.
        /// </summary>
        YesNoCancel,

        /// <summary>
        /// The message box displays Yes and No buttons.
        /// </summary>
        YesNo,

        /// <summary>
        /// The message box displays Retry and Cancel buttons.
        /// </summary>
        RetryCancel,

        /// <summary>
        /// The message box displays Yes, No, and Cancel buttons.
        /// </summary>
        SaveChange,
        /// <summary>
        /// Ok has the same value as OK, so they compare equal and cannot be separate switch cases.
        /// </summary>
        Ok = OK,
    }
}
