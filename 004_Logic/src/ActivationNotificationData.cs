namespace Calvalin.Mbm.DataAccess
{
    using System;

    /// <summary>
    /// The activation notification data of one SIM card (ActivationNotification.xml).
    /// A SIM card that is not in the data source has an empty ICCID and random number.
    /// </summary>
    public class ActivationNotificationData
    {
        public String ICCID = String.Empty;
        public String randomHexNumber = String.Empty;
        public int nbrOfMessagesSent;
        public int nbrOfFailedAttempts;
        public DateTime firstActivationNotificationDate;
    }
}
