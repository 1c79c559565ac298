namespace Calvalin.Mbm.DataAccess
{
    using System;

    /// <summary>
    /// The activation reminder data (ActivationReminder.xml): the SIM card the reminder was last shown for, when,
    /// and whether the user asked to be reminded in 7 days.
    /// </summary>
    public class ActivationReminderData
    {
        public String lastICCIDDisplayed;
        public DateTime lastTimeDisplayed;
        public bool remindIn7Days;
    }
}
