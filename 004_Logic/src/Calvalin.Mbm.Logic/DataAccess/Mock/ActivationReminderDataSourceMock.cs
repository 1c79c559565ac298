using System;
using System.Linq;
using Calvalin.Mbm.DataAccess;

namespace Calvalin.Mbm.DataAccess.Mock
{
    /// <summary>
    /// Activation reminder data source mock.
    /// </summary>
    /// <remarks>Created 2011-04-24.</remarks>
    public class ActivationReminderDataSourceMock : IActivationReminderDataSource
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActivationReminderDataSourceMock"/> class.
        /// </summary>
        /// <remarks>Created 2011-04-24.</remarks>
        public ActivationReminderDataSourceMock()
        {
            // Defaults describe a reminder that has never been shown: an empty ICCID, a
            // DateTime.MinValue timestamp and the 7-day reminder off.
            m_data = new ActivationReminderData()
            {
                lastICCIDDisplayed = "",
                lastTimeDisplayed = DateTime.MinValue,
                remindIn7Days = false
            };
        }

        public ActivationReminderDataSourceMock(ActivationReminderData data)
        {
            // This data is handed out by GetActivationReminderData for every ICCID.
            m_data = data;
        }

        /// <summary>
        /// Gets the activation reminder data from the settings store.
        /// </summary>
        /// <param name="iccid">ICCID</param>
        /// <param name="data">Reminder data</param>
        /// <remarks>Created 2011-04-24.</remarks>
        public void GetActivationReminderData(string iccid, out ActivationReminderData data)
        {
            // The iccid is ignored, so every caller gets the same stored data.
            // SetActivationReminderData does not change it, so this value stays fixed for the
            // mock's lifetime.
            data = m_data;
        }

        /// <summary>
        /// Sets the activation reminder data in the settings store.
        /// </summary>
        /// <param name="data">Reminder data</param>
        /// <remarks>Created 2011-04-24.</remarks>
        public void SetActivationReminderData(ActivationReminderData data)
        { }

        /// <summary>
        /// Determines whether the activation reminder view has already been displayed for the currently 
        /// active SIM activation directive.
        /// </summary>
        /// <returns>True if activation reminder view has been displayed, false otherwise.</returns>
        /// <remarks>Created 2011-04-24.</remarks>
        public bool HasAlreadyDisplayedActiveSIM()
        {
            // Always false, so code using this mock always sees the reminder as not yet displayed.
            // SetAlreadyDisplayedActiveSIM does not change this.
            return false;
        }

        /// <summary>
        /// Sets the value indicating whether the activation reminder view has been displayed for the currently
        /// active SIM activation directive.
        /// </summary>
        /// <remarks>Created 2011-04-24.</remarks>
        public void SetAlreadyDisplayedActiveSIM()
        { }

        // Mock member variables
        private ActivationReminderData m_data;
    }
}
