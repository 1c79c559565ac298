using System;
using System.Collections.Generic;
using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.DataAccess.Mock
{
    /// <summary>
    /// Emulate the use of an SMS DataSource.
    /// </summary>
    /// <remarks>Created 2011-07-18.</remarks>
    public class SmsXmlDataSourceMock : ISmsXmlDataSource
    {
        /// <summary>
        /// Contains the SMSes.
        /// </summary>
        private List<SMSObject> m_smsList = new List<SMSObject>();

        /// <summary>
        /// Deletes the SMS.
        /// </summary>
        /// <param name="p_sms">The sms.</param>
        /// <returns>Return status.</returns>
        public int DeleteSms(SMSObject p_sms)
        {
            // Reports 0 and removes nothing, so the list is unchanged.
            return 0;
        }

        /// <summary>
        /// Retrieve the stored SMSes.
        /// </summary>
        /// <returns>List of SMSes.</returns>
        /// <remarks>Created 2011-07-18.</remarks>
        public List<SMSObject> GetSmsOnDisk()
        {
            // Returns the stored list itself, so changes made by callers change the mock's state.
            return m_smsList;
        }

        /// <summary>
        /// Inserts a new SMS.
        /// </summary>
        /// <param name="p_sms">The SMS to insert.</param>
        /// <returns>Returns the SMS inserted.</returns>
        public SMSObject InsertSms(SMSObject p_sms)
        {
            // The SMS is not added to the list, so GetSmsOnDisk does not reflect inserts.
            return p_sms;
        }

        /// <summary>
        /// Updates an existing SMS.
        /// </summary>
        /// <param name="p_sms">The SMS to update.</param>
        /// <returns>Returns the updated SMS.</returns>
        public SMSObject UpdateSms(SMSObject p_sms)
        {
            // IndexOf matches by SMSObject.Equals. An SMS with no match is not added, but it is
            // still returned.
            int nIndex = m_smsList.IndexOf(p_sms);
            
            if(nIndex > -1)
            {
                m_smsList[nIndex] = p_sms;
            }
            return p_sms;
        }

        /// <summary>
        /// Sets the SMSes
        /// </summary>
        /// <param name="list">Set of SMSes to use within the Mock.</param>
        /// <remarks>Created 2011-07-18.</remarks>
        public void SetSmsOnDisk(List<SMSObject> list)
        {
            // Keeps the caller's list, so later changes on either side are shared. Passing null
            // makes GetSmsOnDisk return null and UpdateSms throw.
            m_smsList = list;
        }
    }
}
