using System;

namespace Calvalin.Mbm.DataAccess
{
    /// <summary>
    /// This is the public interface of the ActivationReminderDataSource
    /// </summary>
    public interface IActivationReminderDataSource
    {
        /// <summary>
        /// Reads the activation reminder data.
        /// </summary>
        void GetActivationReminderData(String iccid, out ActivationReminderData data);

        /// <summary>
        /// Writes the activation reminder data.
        /// </summary>
        void SetActivationReminderData(ActivationReminderData data);

        /// <summary>
        /// Returns whether the reminder has been shown for an active SIM card.
        /// </summary>
        Boolean HasAlreadyDisplayedActiveSIM();

        /// <summary>
        /// Stores that the reminder has been shown for an active SIM card.
        /// </summary>
        void SetAlreadyDisplayedActiveSIM();
    }
}
