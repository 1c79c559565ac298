namespace Calvalin.Mbm.Modem.Interface
{
    /// <summary>
    /// Strings of the user interface: the verbs its buttons send to the components as command parameter.
    /// </summary>
    public static class Display
    {
        /// <summary>
        /// The buttons of the updater dialog (UpgradeComponent).
        /// </summary>
        public static class String
        {
            public const string GoToUpdateClick = "GoToUpdateClick";
            public const string CancelUpdateClick = "CancelUpdateClick";
        }
    }
}
