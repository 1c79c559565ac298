using System;

namespace Calvalin.Mbm.DataAccess
{
    /// <summary>
    /// This is the public interface of the ActivationNotificationDataSource
    /// </summary>
    public interface IActivationNotificationDataSource
    {
        /// <summary>
        /// Adds the SIM card to the data source if it is not in it.
        /// </summary>
        void SyncronizeDataSource(String ICCID);

        /// <summary>
        /// Returns the activation notification data of the SIM card.
        /// </summary>
        ActivationNotificationData GetActivationNotificationData(String ICCID);

        /// <summary>
        /// Counts a sent activation notification and resets the failed attempts.
        /// </summary>
        void IncreaseMessagesSent(String ICCID);

        /// <summary>
        /// Counts a failed activation notification attempt.
        /// </summary>
        void IncreaseFailedAttempts(String ICCID);
    }
}
