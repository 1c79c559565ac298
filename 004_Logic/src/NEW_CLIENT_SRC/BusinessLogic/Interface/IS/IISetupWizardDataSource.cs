namespace Calvalin.Mbm.DataAccess.Interface
{
    /// <summary>
    /// This is the presentations interface to the data access the configurations for running 
    /// or not running the connection software the first time.
    /// </summary>
    public interface IConnectionConfigurationDataSource
    {
        /// <summary>
        /// Returns whether the connection software has already run.
        /// </summary>
        bool GetHasAlreadyRun();
        
        /// <summary>
        /// Sets the flag for HasAlreadyRun
        /// </summary>
        void SetHasAlreadyRun();
    }
}
