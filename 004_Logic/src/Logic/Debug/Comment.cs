namespace Calvalin.Mbm.Utility
{
    /// <summary>The commands (comments) the debug components execute</summary>
    public static class Comment
    {
        /// <summary>Open a debug log file chosen by the user</summary>
        public const string OpenFile = "OpenFile";

        /// <summary>Clear the entries of the live session</summary>
        public const string ClearLiveSession = "ClearLiveSession";
    }
}
