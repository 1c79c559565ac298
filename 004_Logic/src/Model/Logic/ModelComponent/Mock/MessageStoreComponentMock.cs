/*
 * Keeps an in-memory SMS list, empty at construction, and serves it through FilteredMessages,
 * filtered by the selected folder and sorted by SortOrder. UpdateLists maps a message tab to a
 * folder only when the main tab is Messages. UpdateFilter and the SortOrder setter fire the names
 * of the values that depend on them. The other store operations have empty bodies, and Find and
 * GetFilteredList return null, so messages enter only through the list returned by SMSs or through
 * the protected field in a derived class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.ModelObject;
using System.Collections;

namespace Calvalin.Mbm.ModelComponent.Mock
{
    internal class MessageStoreComponentMock : ModelComponentBase, IMessageStoreComponent
    {
        #region IMessageStoreComponent Members

        public MessageStoreComponentMock()
            : base()
        {
            this.m_smsList = new List<SMSObject>();
        }

        /// <summary>
        /// Fires only on a real change. It fires FilteredMessages too, because each read of that
        /// property sorts by this value.
        /// </summary>
        public Enums.SmsSortOrder SortOrder
        {
            get
            {
                return this.m_sortOrder; 
            }
            set
            {
                if (value != this.m_sortOrder)
                {
                    this.m_sortOrder = value;
                    this.FirePropertyChanged("FilteredMessages");
                    this.FirePropertyChanged("SortOrder");
                }
            }
        }
        protected List<SMSObject> m_smsList;

        protected Enums.SmsSortOrder m_sortOrder;

        /// <summary>
        /// The folder that FilteredMessages filters on; only UpdateFilter sets it.
        /// </summary>
        protected Enums.SMSGuiStatus m_SelectedFolder;

        /// <summary>
        /// Every read re-runs the folder filter and the sort and returns a new list, so changes to
        /// the returned list do not reach m_smsList. Assignments to this property are ignored.
        /// </summary>
        public List<SMSObject> FilteredMessages
        {
            get
            {
                if (m_smsList == null)
                    return new List<SMSObject>();
                IEnumerable<SMSObject> res = from sms in m_smsList
                                           where sms.Status == m_SelectedFolder
                                           select sms;
                res = sortSmsList(res);
                return res.ToList();
            }
            set { }
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so items added to it show up in the next
        /// FilteredMessages read.
        /// </summary>
        public List<SMSObject> SMSs
        {
            get
            {
                return m_smsList;
            }
        }

        public int NbrOfNewSMS
        {
            get;
            set;
        }

        /// <summary>
        /// Derived from the selected folder, and its setter ignores the value. UpdateFilter fires
        /// this name whenever the folder changes.
        /// </summary>
        public bool IsTrashFolderActive
        {
            get
            { return m_SelectedFolder == SMSGuiStatus.Trash; }
            set
            {
            }
        }

        public void AddSMS(SMSObject p_newSMS)
        {
            
        }

        public void DeleteMultipleSMS(IList list, bool movedToTrash)
        {
            
        }

        public SMSObject Find(int messageReference)
        {
            return null;
        }

        public void RecoverFromTrash(IList list)
        {
            
        }

        public void RecoverSmsFromTrash(SMSObject p_newSMS)
        {
            
        }

        public void MoveSmsToTrash(SMSObject p_newSMS)
        {
            
        }

        public void AcknowledgeSMS(SMSObject sMSObject)
        {
            
        }

        public void UpdateSms(SMSObject sms)
        {
            
        }

        public void UpdateSmsDataBasePath()
        {
            
        }

        public void UpdateCounters(Calvalin.MBM.SMSStatus smsStatus)
        {
            
        }

        public void UpdateFilter(Enums.SMSGuiStatus currentFolder)
        {
            this.m_SelectedFolder = currentFolder;
            this.FirePropertyChanged("FilteredMessages");
            this.FirePropertyChanged("IsTrashFolderActive");
        }

        public List<SMSObject> GetFilteredList(Enums.SMSGuiStatus sMSGuiStatus)
        {
            return null;
        }

        public void SaveVCard(SMSObject sms)
        {
            
        }
        #endregion

        #region IModelComponentBase

        protected override bool mCanExecute
        {
            get { return true; }
        }

        protected override void HandleCommandExecute(string message)
        {
        }
        #endregion

        #region IModelComponent Members

        public override void InitializeComponent()
        {
        }

        public override void Dispose()
        {
        }

        #endregion

        #region IMessageStoreComponent Members


        /// <summary>
        /// Example: (Messages, Sent) filters to the Sent folder, while (Search, Inbox) returns at
        /// once and leaves the folder unchanged. A message tab without a case also leaves it
        /// unchanged.
        /// </summary>
        public void UpdateLists(SMSGuiTabs guiTab, SMSMessageTabs messTab)
        {
            if (guiTab != SMSGuiTabs.Messages)
            {
                return;
            }

            switch (messTab)
            {
                case SMSMessageTabs.Inbox:
                    UpdateFilter(SMSGuiStatus.Inbox);
                    break;
                case SMSMessageTabs.Sent:
                    UpdateFilter(SMSGuiStatus.Sent);
                    break;
                case SMSMessageTabs.Status:
                    UpdateFilter(SMSGuiStatus.Status);
                    break;
                case SMSMessageTabs.Drafts:
                    UpdateFilter(SMSGuiStatus.Drafts);
                    break;
                case SMSMessageTabs.Trash:
                    UpdateFilter(SMSGuiStatus.Trash);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The alphabetical orders key each SMS on its first receiver. The key is the phone book
        /// post's Name if one is linked, otherwise the PhoneNumber, and an empty string when there
        /// is no receiver, so receiverless messages sort ahead of any non-empty key when ascending.
        /// OrderBy keeps equal keys in input order, and an unlisted SortOrder returns the input
        /// unsorted.
        /// </summary>
        private IEnumerable<SMSObject> sortSmsList(IEnumerable<SMSObject> res)
        {
            switch (this.SortOrder)
            {
                case SmsSortOrder.DateTimeAsc:
                    return res.OrderBy(p => p.DateTime);
                case SmsSortOrder.DateTimeDesc:
                    return res.OrderByDescending(p => p.DateTime);
                case SmsSortOrder.AlphabeticallyAsc:
                    return res.OrderBy(p => p.Recivers.GetFirst() != null ? (p.Recivers.GetFirst().PhoneBookPost != null ? p.Recivers.GetFirst().PhoneBookPost.Name : p.Recivers.GetFirst().PhoneNumber) : "");
                case SmsSortOrder.AlphabeticallyDesc:
                    return res.OrderByDescending(p => p.Recivers.GetFirst() != null ? (p.Recivers.GetFirst().PhoneBookPost != null ? p.Recivers.GetFirst().PhoneBookPost.Name : p.Recivers.GetFirst().PhoneNumber) : "");
                default:
                    return res;
            }
        }
        #endregion
    }
}
