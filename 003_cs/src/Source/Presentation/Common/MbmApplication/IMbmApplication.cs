namespace Calvalin.Mbm.MbmApplication
{
    /// <summary>
    /// An application that the entry points create through the ApplicationFactory and run.
    /// </summary>
    public interface IMbmApplication
    {
        /// <summary>
        /// Runs the application.
        /// </summary>
        /// <returns>Returns -1 if the application shutdown due to error etc. Otherwise 0 is returned.</returns>
        int Run();
    }
}
