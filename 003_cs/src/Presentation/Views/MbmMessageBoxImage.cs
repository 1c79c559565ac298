namespace Calvalin.Mbm
{
    /// <summary>
    /// None is zero, so it is the default. Error, Hand and Stop are distinct values (1, 2, 3)
    /// despite identical descriptions, as are Exclamation/Warning and Information/Asterisk.
    /// </summary>
    public enum MbmMessageBoxImage
    {
        /// <summary>
        /// The message box contains no symbols.
        /// </summary>
        None,

        /// <summary>
        /// The message box contains a symbol consisting of a white X in a circle with a red background.
        /// </summary>
        Error,

        /// <summary>
        /// The message box contains a symbol consisting of a white X in a circle with a red background.
        /// </summary>
        Hand,

        /// <summary>
        /// The message box contains a symbol consisting of a white X in a circle with a red background.
        /// </summary>
        Stop,

        /// <summary>
        /// The message box contains a symbol consisting of white question mark in a circle.
        /// The question-mark message icon is no longer recommended because it does not clearly represent a
        /// specific type of message and because the phrasing of a message as a question could apply to any message type.
        /// In addition, users can confuse the message symbol question mark with Help information. Therefore, do not use
        /// this question-mark message symbol in your message boxes.
        /// The system continues to support its use only to remain compatible with
        /// previous versions.
        /// </summary>
        Question,

        /// <summary>
        /// The message box contains a symbol consisting of an exclamation point in a triangle with a yellow background.
        /// </summary>
        Exclamation,

        /// <summary>
        /// The message box contains a symbol consisting of an exclamation point in a triangle with a yellow background.
        /// </summary>
        Warning,

        /// <summary>
        /// The message box contains a symbol consisting of a lowercase letter i in a circle.
        /// </summary>
        Information,

        /// <summary>
        /// The message box contains a symbol consisting of a lowercase letter i in a circle.
        /// </summary>
        Asterisk,
        /// <summary>
        /// OK and Detailed equal Information (7), YesNo equals Question (4), and Alert equals
        /// Warning (6). ToString on these values may return either name.
        /// </summary>
        OK = Information,
        YesNo = Question,
        Alert = Warning,
        Detailed = Information,
    }
}
