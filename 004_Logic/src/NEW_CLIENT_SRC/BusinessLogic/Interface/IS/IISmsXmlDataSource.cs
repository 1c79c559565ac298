using System.Collections.Generic;
using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.DataAccess
{
    /// <summary> 
    /// This is the public interface of the SmsXmlDataSource
    /// </summary>
    public interface ISmsXmlDataSource
    {
        /// <summary>
        /// Deletes the Short Message with the specified p_sms from storage. 
        /// </summary>
        /// <param name="p_sms">The p_sms.</param>
        int DeleteSms(SMSObject p_sms);

        /// <summary>
        /// Returns the Sms read from the storage on disk.
        /// </summary>
        /// <returns>Sms On Disk</returns>
        List<SMSObject> GetSmsOnDisk();

        /// <summary>
        /// Inserts the SMS to the database file
        /// </summary>
        /// <param name="p_sms">The p_sms.</param>
        SMSObject InsertSms(SMSObject p_sms);

        /// <summary>
        /// Updates the SMS in the database file
        /// </summary>
        /// <param name="p_sms">The p_sms.</param>
        SMSObject UpdateSms(SMSObject p_sms);
    }
}
