/*
 * Runs a search over stored messages, phone book contacts and contact groups, driven by a search
 * string and three on/off flags. Setting the string or any flag stores the value, raises its
 * change notification and reruns the whole search, which clears the raw result list and refills it
 * from each enabled finder. The finders read the message store, phone book and group components
 * cached by InitializeComponent, so that method must run before any enabled search. The
 * SearchResult getter later sorts the raw list, drops duplicate objects and wraps what remains in
 * a view grouped by each result's Type text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Data;
using Calvalin.Mbm.DataAccess;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.ModelComponent.Mock
{
    internal class SearchManagerMock : ModelComponentBase, ISearchManager
    {
        #region private
           
        /// <summary>
        /// These three stay null until InitializeComponent copies in the factory instances, and the
        /// finders dereference them without a null check.
        /// </summary>
        private IMessageStoreComponent m_smsList = null;
        private IPhoneBook m_contacts = null;
        private IContactGroups m_groups = null;

        /// <summary>
        /// Raw hits from the latest UpdateSearchResult run; it can hold the same message or group
        /// twice, because different finders may add it.
        /// </summary>
        private List<SearchResultObject> m_result = new List<SearchResultObject>();
        /// <summary>
        /// Starts empty, and every filter rejects an empty string, so a search finds nothing until
        /// this is set.
        /// </summary>
        private string m_SearchString = "";        

        /// <summary>
        /// These getters ask the factory on every read; the search code itself only uses the copies
        /// InitializeComponent stores in the fields above.
        /// </summary>
        private IPhoneBook Contacts
        {
            get
            {
                return ModelComponentFactory.GetInstance<IPhoneBook>();
            }
        }
        private IMessageStoreComponent SMSList
        {
            get
            {
                return ModelComponentFactory.GetInstance<IMessageStoreComponent>();
            }
        }

        private IContactGroups Groups
        {
            get
            {
                return ModelComponentFactory.GetInstance<IContactGroups>();
            }
        }

        private ICollectionView mSearchResult;
        /// <summary>
        /// Builds a new CollectionViewSource on every read, so each read gives a fresh, separate
        /// view of the current results.
        /// </summary>
        public ICollectionView SearchResult
        {
            get
            {
                // Sorts m_result itself, so the later duplicate removal keeps whichever copy sorts
                // first.
                m_result.Sort();
                CollectionViewSource l_collectionWrapper = new CollectionViewSource();
                l_collectionWrapper.Source = RemoveDuplicates(m_result);
                // Results are grouped by their Type text, which is a message's status text, or the
                // Contacts or Groups label.
                PropertyGroupDescription l_grouping = new PropertyGroupDescription("Type");
                l_collectionWrapper.GroupDescriptions.Add(l_grouping);
                return l_collectionWrapper.View;
            }
            set
            {
            }
        }

        /// <summary>
        /// Keeps the first result for each message ID, contact ID or group GroupID, in list order.
        /// For example, message 7 found both by its text and by its receiver appears once.
        /// </summary>
        private List<SearchResultObject> RemoveDuplicates(List<SearchResultObject> resultList)
        {
            List<int> l_smsIDs = new List<int>();
            List<int> l_contacIDs = new List<int>();
            List<int> l_groupIDs = new List<int>();
            List<SearchResultObject> l_tempList = new List<SearchResultObject>();

            foreach (SearchResultObject sro in resultList)
            {
                // The check uses the exact runtime type, so a Value of any other type, a subclass
                // included, is left out of the returned list.
                if (sro.Value.GetType() == typeof(SMSObject))
                {
                    SMSObject sms = sro.Value as SMSObject;
                    if (!l_smsIDs.Contains(sms.ID))
                    {
                        l_smsIDs.Add(sms.ID);
                        l_tempList.Add(sro);
                    }
                }
                if (sro.Value.GetType() == typeof(PhoneBookPostObject))
                {
                    PhoneBookPostObject pbo = sro.Value as PhoneBookPostObject;
                    if (!l_contacIDs.Contains(pbo.ID))
                    {
                        l_contacIDs.Add(pbo.ID);
                        l_tempList.Add(sro);
                    }
                }
                if (sro.Value.GetType() == typeof(ContactGroupObject))
                {
                    ContactGroupObject cgo = sro.Value as ContactGroupObject;
                    if (!l_groupIDs.Contains(cgo.GroupID))
                    {
                        l_groupIDs.Add(cgo.GroupID);
                        l_tempList.Add(sro);
                    }
                }
            }
            return l_tempList;
        }

        /// <summary>
        /// Counts the raw list before duplicates are removed, so it can be true while the shown
        /// view holds fewer items.
        /// </summary>
        public bool HasResult
        {
            get { return m_result.Count > 0; }
        }

        public string SearchString
        {
            get
            {
                return m_SearchString;
            }
            set
            {
                m_SearchString = value;
                FirePropertyChanged("SearchString");
                // Each assignment reruns the full search, even when the new value equals the old
                // one.
                UpdateSearchResult();                
            }
        }

        private bool mSearchMessages;
        public bool SearchMessages
        {
            get { return mSearchMessages; }
            set
            {
                mSearchMessages = value;
                FirePropertyChanged("SearchMessages");
                UpdateSearchResult();
            }
        }

        private bool mSearchContacts;
        public bool SearchContacts
        {
            get { return mSearchContacts; }
            set
            {
                mSearchContacts = value;
                FirePropertyChanged("SearchContacts");
                UpdateSearchResult();
            }
        }

        private bool mSearchGroups;
        public bool SearchGroups
        {
            get { return mSearchGroups; }
            set
            {
                mSearchGroups = value;
                FirePropertyChanged("SearchGroups");
                UpdateSearchResult();
            }
        }
        #endregion        

        #region functions

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public void Refresh()
        {
            
        }

        public void OpenSearchListItem(object item)
        {
            
        }

        public void DeleteSROFromList(System.Collections.IList items)
        {

        }

        #endregion  

        #region constructor

        public SearchManagerMock()
            
        {
        }
        #endregion
        #region ModelComponentBase Impl
        protected override bool mCanExecute
        {
            get { return true; }
        }

        protected override void HandleCommandExecute(string message)
        {

        }

        #endregion

        #region IModelComponent Impl
        public override void InitializeComponent()
        {
            m_smsList = SMSList;
            m_contacts = Contacts;
            m_groups = Groups;
        }

        public override void Dispose()
        {

        }
        #endregion
        #region functions

        /// <summary>
        /// Updates the search result collection with SMSObjects that contain type specific SMSReceiver information,<br/>
        /// with PhoneBookPostObjects and ContactGroupObjects that contain the SearchString.
        /// </summary>
        private void UpdateSearchResult()
        {
            // Clearing first means results from earlier searches or flags are never kept.
            m_result.Clear();
            if (SearchMessages)
            {
                FindMatchingMessages();
            }
            if (SearchContacts)
            {
                FindMatchingContacts();
            }
            if (SearchGroups)
            {
                FindMatchingGroups();
            }
            // Sends both notifications after all finders have finished, so bound views read
            // SearchResult only once, when the list is complete.
            FirePropertyChanged(Calvalin.Mbm.MbmFramework.Text.String.GetName(() => HasResult));
            FirePropertyChanged(Calvalin.Mbm.MbmFramework.Text.String.GetName(() => SearchResult));
        }

        private void FindMatchingMessages()
        {
            // The query is deferred, so the filter runs while the foreach below walks the store's
            // SMSs.
            IEnumerable<SMSObject> smsLst = from sms in m_smsList.SMSs where isSmsContentInFilter(sms) select sms;
                        
            foreach (SMSObject sms in smsLst)
            {
                // Messages with the DeletedFromVisualBox status are never shown, even when their
                // content matches.
                if (sms.Status != SMSGuiStatus.DeletedFromVisualBox) 
                {
                    SearchResultObject sro = ModelObjectFactory.Create<SearchResultObject>();
                    sro.Type = sms.SMSStatusText;
                    sro.Value = sms;
                    sro.ObjectType = SearchResultObjectType.SMS.ToString();
                    m_result.Add(sro);
                }
            }
        }

        private void FindMatchingContacts()
        {
            // The contacts search also returns messages whose receivers match, so one flag yields
            // message, contact and group results.
            IEnumerable<SMSObject> smsLst = from sms in m_smsList.SMSs where isSmsContactInFilter(sms) select sms;

            foreach (SMSObject sms in smsLst)
            {
                if (sms.Status != SMSGuiStatus.DeletedFromVisualBox) 
                {
                    SearchResultObject sro = ModelObjectFactory.Create<SearchResultObject>();
                    sro.Type = sms.SMSStatusText;
                    sro.Value = sms;
                    sro.ObjectType = SearchResultObjectType.SMS.ToString();
                    m_result.Add(sro);
                }                
            }

            // The guard skips the phone book scan for an empty string; isContactInFilter would
            // reject every post anyway.
            if (!m_SearchString.Equals(String.Empty))
            {
                IEnumerable<PhoneBookPostObject> pboLst = from contact in m_contacts.ThePhoneBook where isContactInFilter(contact) select contact;

                foreach (PhoneBookPostObject pbo in pboLst)
                {
                    SearchResultObject sro = ModelObjectFactory.Create<SearchResultObject>();
                    sro.Type = MbmPresentation.MbmMessage.MessagingMessage.Contacts;
                    sro.Value = pbo;
                    sro.ObjectType = SearchResultObjectType.Contact.ToString();
                    m_result.Add(sro);
                }
            }

            if (!m_SearchString.Equals(String.Empty))
            {
                // Here a group matches through its member contacts, whereas FindMatchingGroups
                // matches on the group name; a group found both ways is later reduced to one entry
                // by GroupID.
                IEnumerable<ContactGroupObject> cboLst = from groups in m_groups.Groups where isGroupContactInFilter(groups) select groups;

                foreach (ContactGroupObject cgo in cboLst)
                {
                    SearchResultObject sro = ModelObjectFactory.Create<SearchResultObject>();
                    sro.Type = MbmPresentation.MbmMessage.MessagingMessage.Groups;
                    sro.Value = cgo;
                    sro.ObjectType = SearchResultObjectType.Group.ToString();
                    m_result.Add(sro);
                }
            }
        }

        private void FindMatchingGroups()
        {
            if (!m_SearchString.Equals(String.Empty))
            {
                // Group name prefix match ignoring case under the current culture: searching "fam"
                // finds a group named "Family" but not "My family".
                IEnumerable<ContactGroupObject> cboLst = from groups in m_groups.Groups where groups.Name.StartsWith(m_SearchString, StringComparison.CurrentCultureIgnoreCase) select groups;

                foreach (ContactGroupObject cgo in cboLst)
                {
                    SearchResultObject sro = ModelObjectFactory.Create<SearchResultObject>();
                    sro.Type = MbmPresentation.MbmMessage.MessagingMessage.Groups;
                    sro.Value = cgo;
                    sro.ObjectType = SearchResultObjectType.Group.ToString();
                    m_result.Add(sro);
                }
            }
        }
        #endregion
        #region search filters
        /// <summary>
        /// Determines whether the SMS content [is sms content in filter] the specified sms.
        /// Flags the sms with content that matches search string.
        /// </summary>
        /// <param name="sms">The sms.</param>
        /// <returns/>
        private bool isSmsContentInFilter(SMSObject sms)
        {
            if (m_SearchString.Equals(""))
            {
                return false;
            }
            // if sms is vcard, search for string in vcard, else search for string in sms text
            string contentString = string.Empty;
            // For a vCard message only the contact name is searched, not the message text.
            if (sms.IsVCard)
            {
                contentString = sms.VCardContact.Name;
            }
            else
            {
                contentString = sms.Text;
            }

            // Substring match after lowering both sides with the current culture: searching "HEL"
            // matches the text "say hello".
            if (contentString.ToLower().Contains(m_SearchString.ToLower()))
                return true;
            return false;
        }

        /// <summary>
        /// Determines whether [is contact in filter] [the specified PBO].
        /// Flags the contact if the SearchString matches the beginning of any of the fields on a PhoneBookPostObject.
        /// </summary>
        /// <param name="pbo">The PBO.</param>
        /// <returns/>
        private bool isContactInFilter(PhoneBookPostObject pbo)
        {
            
            if (m_SearchString.Equals(""))
            {
                return false;
            }

            // A post matches if the name or any stated number starts with the search string. For
            // example, "070" matches a mobile number "0701234" only if MobileNumberStated is true.
            if (!m_SearchString.Equals("") && pbo.Name.StartsWith(m_SearchString, StringComparison.CurrentCultureIgnoreCase))
                return true;

            if (pbo.HomeNumberStated && pbo.HomeNumber.StartsWith(m_SearchString, StringComparison.CurrentCultureIgnoreCase))
                return true;

            if (pbo.MobileNumberStated && pbo.MobileNumber.StartsWith(m_SearchString, StringComparison.CurrentCultureIgnoreCase))
                return true;

            if (pbo.OtherNumberStated && pbo.OtherNumber.StartsWith(m_SearchString, StringComparison.CurrentCultureIgnoreCase))
                return true;

            if (pbo.WorkNumberStated && pbo.WorkNumber.StartsWith(m_SearchString, StringComparison.CurrentCultureIgnoreCase))
                return true;

            return false;
        }

        /// <summary>
        /// Determines whether [is sms contact in filter] the specified sms.
        /// Flags the sms if the receivers SMSReceiverObject.PhoneNumber
        /// or the PhoneBookPostObject.Name of the receiver matches the beginning of the SearchString.        
        /// </summary>
        /// <param name="sms">The sms.</param>
        /// <returns/>
        private bool isSmsContactInFilter(SMSObject sms)
        {
            if (m_SearchString.Equals(""))
            {
                return false;
            }
            // Checks every receiver in turn and stops at the first one whose number or linked
            // phone book name starts with the search string.
            foreach (SMSReciverObject receiver in sms.Recivers.TheRecivers)
            {
                if (!m_SearchString.Equals("") && receiver.PhoneNumber.StartsWith(m_SearchString, StringComparison.CurrentCultureIgnoreCase))
                    return true;
                // Receivers with no linked phone book post can match only by phone number.
                if (!m_SearchString.Equals("") && receiver.PhoneBookPost != null && receiver.PhoneBookPost.Name.StartsWith(m_SearchString, StringComparison.CurrentCultureIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Determines whether [is group sms in filter] the specified cgo.
        /// Flags the group if any of the contacts in the group matches the search criteria.
        /// </summary>
        /// <param name="cgo">The cgo.</param>
        /// <returns/>
        private bool isGroupContactInFilter(ContactGroupObject cgo)
        {
            // A group with a null or empty contact list never matches, whatever the search string
            // is.
            if (cgo.Contacts == null || cgo.Contacts.Count < 1)
            {
                return false;
            }
            IEnumerable<ContactGroupPost> groupList = from contact in cgo.Contacts where isContactInFilter(contact.Contact) select contact;
            // Any stops the deferred filter at the first member contact that matches.
            return groupList.Any();
        }
        #endregion
    }
}
