namespace Calvalin.Mbm
{
    /// <summary>
    /// Command parameters of the modem components.
    /// </summary>
    public static class Commands
    {
        public const string ResetConnectionStatistics = "ResetConnectionStatistics";
    }
}
