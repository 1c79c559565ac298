using System;

namespace Calvalin.Mbm.DataAccess.Mock
{
    /// <summary>
    /// Tests activation notification code without the need to switch displays.
    /// </summary>
    /// <remarks>Created 2011-07-18.</remarks>
    class ActivationNotificationDataSourceMock : IActivationNotificationDataSource
    {
        /// <summary>
        /// Gets or sets the card activation data that should be compared in GetActivationNotificationData.
        /// </summary>
        /// <value>The activation data.</value>
        /// <remarks>Created 2011-07-20.</remarks>
        public ActivationNotificationData ActivationData { get; set; }


        #region IActivationNotificationDataSource Members

        /// <summary>
        /// Does nothing. The mock keeps no store to synchronize, so any ICCID is accepted.
        /// </summary>
        public void SyncronizeDataSource(string ICCID)
        {
            //no impl
            return;
        }

        /// <summary>
        /// Returns ActivationData only when the ICCID matches its ICCID. Any other ICCID gets a new
        /// default instance. Both ICCID and ActivationData must be non-null, or the comparison
        /// throws.
        /// </summary>
        public ActivationNotificationData GetActivationNotificationData(string ICCID)
        {
            //Mock implementation
            if (ICCID.Equals(ActivationData.ICCID))
            {
                return ActivationData;
            }
            return new ActivationNotificationData();
        }
        /// <summary>
        /// Counters are not tracked. Calls have no effect.
        /// </summary>
        public void IncreaseMessagesSent(string ICCID)
        {
            //no impl
            return;
        }
        public void IncreaseFailedAttempts(string ICCID)
        {
            //no impl
            return;
        }

        #endregion
}
}
