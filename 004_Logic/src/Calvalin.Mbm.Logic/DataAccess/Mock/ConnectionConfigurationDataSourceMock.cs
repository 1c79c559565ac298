using Calvalin.Mbm.DataAccess.Interface;

namespace Calvalin.Mbm.DataAccess.Mock
{
    /// <summary>
    /// Connection Configuration DataSource mock class.
    /// </summary>
    /// <remarks>Created 2011-08-04.</remarks>
    class ConnectionConfigurationDataSourceMock : IConnectionConfigurationDataSource
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance has already run.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has already run; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>Created 2011-08-04.</remarks>
        public bool HasAlreadyRun
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the has already run.
        /// </summary>
        /// <returns></returns>
        public bool GetHasAlreadyRun()
        {
            // Tests can preset this result through the public HasAlreadyRun setter.
            return HasAlreadyRun;
        }

        /// <summary>
        /// Sets the has already run.
        /// </summary>
        public void SetHasAlreadyRun()
        {
            // Only sets the flag to true. Only the property setter can clear it again.
            HasAlreadyRun = true;
        }
    }
}
