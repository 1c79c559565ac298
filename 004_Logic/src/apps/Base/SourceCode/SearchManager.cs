/*
 * Runs an incremental search over stored messages, phone book contacts and contact groups, and
 * exposes the matches as a grouped view. Changing the search text or any of the three scope
 * switches rebuilds the shared result list, but only after InitializeComponent has cached the
 * store references. Messages match when the search text appears anywhere in their text, ignoring
 * case. Contacts, receivers and groups match when a name or number starts with it. The view getter
 * sorts the list, removes repeated objects and groups the rest by their Type text. The same list
 * drives opening a selected hit and deleting selected hits after a confirmation dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.ComponentModel;

using Calvalin.Mbm.ModelObject;
using Calvalin.Mbm.ModelComponent;

namespace Calvalin.Mbm.ModelComponent
{
    internal class SearchManager : ModelComponentBase, ISearchManager
    {
        
        /// <summary>
        /// These cached references, set in InitializeComponent, are the ones the Find methods read;
        /// the same-named properties below resolve a fresh instance from the factory on each
        /// access.
        /// </summary>
        IMessageStoreComponent m_smsList;
        IPhoneBook m_contacts;
        IContactGroups m_groups;
        static SearchManager mInstance;
        /// <summary>
        /// Until this is set, property changes only store their values and leave the result list
        /// untouched.
        /// </summary>
        private bool componentHasBeenInitialized;

        private IPhoneBook Contacts { get { return ModelComponentFactory.GetInstance<IPhoneBook>(); } }
        private IMessageStoreComponent SMSList { get { return ModelComponentFactory.GetInstance<IMessageStoreComponent>(); } }
        private IContactGroups Groups { get { return ModelComponentFactory.GetInstance<IContactGroups>(); } }
        private IPhoneBook PhoneBook { get { return ModelComponentFactory.GetInstance<IPhoneBook>(); } }
        private IMessagingUserState UserState { get { return ModelComponentFactory.GetInstance<IMessagingUserState>(); } }

        /// <summary>
        /// Counts the raw list before duplicates are removed, so one message matched by both its
        /// text and its receiver still counts as two.
        /// </summary>
        public bool HasResult { get { return m_result.Count > 0; } }

        
        string m_searchString = string.Empty;
        public string SearchString
        {
            get { return m_searchString; }
            set
            {
                // A value of exactly one space is ignored; otherwise leading spaces are stripped
                // before storing, so setting it to "  ab" searches for "ab".
                if (!m_searchString.Equals(value) && !value.Equals(" ") ) //MBM Qx-  "Ctrl + A button pressed and then Space button pressed"=> error
                {
                    m_searchString = value.TrimStart(' ');
                    FirePropertyChanged("SearchString");
                    UpdateSearchResult();
                }
            }
        }

        /// <summary>
        /// Shared between every search run, the view getter and the delete dialog;
        /// UpdateSearchResult clears and refills it.
        /// </summary>
        List<SearchResultObject> m_result = new List<SearchResultObject>();
        Message.SmsMessage smsMessage = MbmPresentation.MbmMessage.MessagingMessage;

        bool m_SearchMessages = true;
        public bool SearchMessages
        {
            get { return m_SearchMessages; }
            set
            {
                if (m_SearchMessages != value)
                {
                    m_SearchMessages = value;
                    FirePropertyChanged("SearchMessages");
                    UpdateSearchResult();
                }
            }
        }

        bool m_searchContacts = true;
        public bool SearchContacts
        {
            get { return m_searchContacts; }
            set
            {
                if (m_searchContacts != value)
                {
                    m_searchContacts = value;
                    FirePropertyChanged("SearchContacts");
                    UpdateSearchResult();
                }
            }
        }

        bool m_searchGroups = true;
        public bool SearchGroups
        {
            get { return m_searchGroups; }
            set
            {
                if (m_searchGroups != value)
                {
                    m_searchGroups = value;
                    FirePropertyChanged("SearchGroups");
                    UpdateSearchResult();
                }
            }
        }

        /// <summary>
        /// Every read sorts the list in place with the element type's default comparison and builds
        /// a new CollectionViewSource; assignments are ignored.
        /// </summary>
        public ICollectionView SearchResult
        {
            get
            {
                // order elements in SearchResult
                m_result.Sort();
                
                // Create result view
                CollectionViewSource view = new CollectionViewSource();
                view.Source = RemoveDuplicates(m_result);
                
                // Group by type (Message / Contact / Contactgroup)
                PropertyGroupDescription groupDescription = new PropertyGroupDescription("Type");
                // Grouping uses the Type text set by the Find methods: the message status text for
                // messages, and the Contacts or Groups caption for the others.
                view.GroupDescriptions.Add(groupDescription);
                

                // Return view
                return view.View;
            }
            set { }
        }

        // Removes items in Search results that appear more than once (can happen if a search pattern matches multiple
        // sms receivers for same SMS or multiple contacts in groups)
        private List<SearchResultObject> RemoveDuplicates(List<SearchResultObject> resultList)
        {
            List<int> smsIdList = new List<int>();

            List<int> contactIdList = new List<int>();

            List<int> contactGroupIdList = new List<int>();

            List<SearchResultObject> resultListNoDups = new List<SearchResultObject>();

            // The first occurrence of each message ID, contact ID or group ID is kept in list
            // order; a value whose exact runtime type is none of the three is dropped entirely.
            foreach (SearchResultObject sr in resultList)
            {
                if (sr.Value.GetType() == typeof(SMSObject))
                {
                    SMSObject smsObjectToCheck = sr.Value as SMSObject;

                    if (!smsIdList.Contains(smsObjectToCheck.ID))
                    {
                        smsIdList.Add(smsObjectToCheck.ID);
                        resultListNoDups.Add(sr);
                    }   
                }

                if (sr.Value.GetType() == typeof(PhoneBookPostObject))
                {
                    PhoneBookPostObject pboToCheck = sr.Value as PhoneBookPostObject;

                    if (!contactIdList.Contains(pboToCheck.ID))
                    {
                        contactIdList.Add(pboToCheck.ID);
                        resultListNoDups.Add(sr);
                    }
                }

                if (sr.Value.GetType() == typeof(ContactGroupObject))
                {
                    ContactGroupObject cgoToCheck = sr.Value as ContactGroupObject;

                    if (!contactGroupIdList.Contains(cgoToCheck.GroupID))
                    {
                        contactGroupIdList.Add(cgoToCheck.GroupID);
                        resultListNoDups.Add(sr);
                    }
                }
            }

            return resultListNoDups;
        }

        private SearchManager()
        {
        }

        /// <summary>
        /// Must run before any search takes effect: it caches the store, phone book and group
        /// components and enables UpdateSearchResult.
        /// </summary>
        public override void InitializeComponent()
        {
            m_smsList = SMSList;
            m_contacts = Contacts;
            m_groups = Groups;
            componentHasBeenInitialized = true;

        }

        private void InitEvents()
        {
        }

        private void SyncronizeComponent()
        {

        }

        public override void Dispose()
        {
        }


        #region Filter & Search Methods

        void UpdateSearchResult()
        {
            if (componentHasBeenInitialized)
            {
                // Each scope switch that is on appends its matches to the cleared list, so the
                // same object can be added more than once and is removed later by
                // RemoveDuplicates.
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

                // Raising both notifications makes bound controls re-read HasResult and
                // SearchResult, which rebuilds the view.
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => HasResult));
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => SearchResult));
            }
        }

        /// <summary>
        /// Adds every message whose text, or the vCard contact name for vCard messages, contains
        /// the search text; messages with deleted status are skipped.
        /// </summary>
        private void FindMatchingMessages()
        {
            foreach (SMSObject sms in m_smsList.SMSs.Where(sms => isSmsContentInFilter(sms)))
            {
                if (sms.Status != Enums.SMSGuiStatus.SMS_DELETED)
                {
                    SearchResultObject sro = ModelObjectFactory.Create<SearchResultObject>();
                    sro.Type = sms.SMSStatusText;
                    sro.Value = sms;
                    sro.ObjectType = SearchResultObjectType.SMS.ToString();

                    m_result.Add(sro);
                }
            }
        }

        /// <summary>
        /// Despite the contact scope, this adds three kinds of hit: messages whose receiver number
        /// or receiver contact name starts with the text, contacts matched by isContactInFilter,
        /// and groups containing such a contact.
        /// </summary>
        private void FindMatchingContacts()
        {
            foreach (SMSObject sms in m_smsList.SMSs.Where(sms => isSmsContactInFilter(sms)))
            {
                if (sms.Status != Enums.SMSGuiStatus.SMS_DELETED)
                {
                    SearchResultObject sro = ModelObjectFactory.Create<SearchResultObject>();
                    sro.Type = sms.SMSStatusText;
                    sro.Value = sms;
                    sro.ObjectType = SearchResultObjectType.SMS.ToString();
                    m_result.Add(sro);
                }
            }

            // An empty search text adds nothing here, the same result the filter methods would
            // give for each item anyway.
            if (!m_searchString.Equals(string.Empty))
            {
                foreach (PhoneBookPostObject pbo in m_contacts.ThePhoneBook.Where(contact => isContactInFilter(contact)))
                {
                    SearchResultObject sro = ModelObjectFactory.Create<SearchResultObject>();
                    sro.Type = MbmPresentation.MbmMessage.MessagingMessage.Contacts;
                    sro.Value = pbo;
                    sro.ObjectType = SearchResultObjectType.Contact.ToString();
                    m_result.Add(sro);
                }
            }

            if (!m_searchString.Equals(string.Empty))
            {
                foreach (ContactGroupObject cgo in m_groups.Groups.Where(groups => isGroupContactInFilter(groups)))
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
            if (!m_searchString.Equals(string.Empty))
            {
                // Only the group name is tested here, by case-insensitive prefix; groups reached
                // through a matching member are added by FindMatchingContacts.
                foreach (ContactGroupObject cgo in m_groups.Groups.Where(groups => groups.Name.StartsWith(m_searchString,StringComparison.CurrentCultureIgnoreCase)))
                {
                    SearchResultObject sro = ModelObjectFactory.Create<SearchResultObject>();
                    sro.Type = MbmPresentation.MbmMessage.MessagingMessage.Groups;
                    sro.Value = cgo;
                    sro.ObjectType = SearchResultObjectType.Group.ToString();
                    m_result.Add(sro);
                }
            }
        }


        /// <summary>
        /// Returns true as soon as any receiver's number, or the name of its phone book post when
        /// one is set, starts with the search text, ignoring case; an empty search text never
        /// matches.
        /// </summary>
        bool isSmsContactInFilter(SMSObject sms)
        {
            if(m_searchString.Equals(""))
            {
                return false;
            }


            foreach (SMSReciverObject sro in sms.Recivers.TheRecivers)
            {
                if (!m_searchString.Equals("") && sro.PhoneNumber.StartsWith(m_searchString,StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
                if (!m_searchString.Equals("") && sro.PhoneBookPost != null && sro.PhoneBookPost.Name.StartsWith(m_searchString, StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
                                
            }
            return false;
        }

        bool isSmsContentInFilter(SMSObject sms)
        {
            if (m_searchString.Equals(""))
            {
                return false;
            }

            string str = String.Empty;
            if (sms.IsVCard)
            {
                str = sms.VCardContact.Name;
            }
            else
            {
                str = sms.Text;
            }

            // Case-insensitive substring test by lowering both sides, so "lo" matches "Hello";
            // unlike the other filters this is not a prefix test.
            if (str.ToLower().Contains(m_searchString.ToLower()))
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// The name is always tested; each of the four numbers is tested only when its Stated flag
        /// is set, and the first prefix match returns true.
        /// </summary>
        bool isContactInFilter(PhoneBookPostObject pbo)
        {
            if (m_searchString.Equals(""))
            {
                return false;
            }

            if (!m_searchString.Equals("") && pbo.Name.StartsWith(m_searchString, StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }
            if (pbo.HomeNumberStated && pbo.HomeNumber.StartsWith(m_searchString, StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }
            if (pbo.MobileNumberStated && pbo.MobileNumber.StartsWith(m_searchString, StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }
            if (pbo.OtherNumberStated && pbo.OtherNumber.StartsWith(m_searchString, StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }
            if (pbo.WorkNumberStated && pbo.WorkNumber.StartsWith(m_searchString, StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A group matches when at least one member contact passes isContactInFilter; an empty
        /// group never matches.
        /// </summary>
        bool isGroupContactInFilter(ContactGroupObject cgo)
        {
            if (cgo.Contacts.Count < 1)
            {
                return false;
            }

            foreach (ContactGroupPost cgp in cgo.Contacts)
            {
                if (isContactInFilter(cgp.Contact))
                {
                    return true;
                }
            }

            return false;
        }
        #endregion

        #region ICommand implementation

        protected override bool mCanExecute
        {
            get { return true; }
        }

        protected override void HandleCommandExecute(string message)
        {
            return;
        }

        #endregion

        public void OpenSearchListItem(object item)
        {
            if (item == null)
                return;

            // Both checks compare exact runtime types, so subclasses of these types are not
            // opened.
            if(item.GetType() != typeof(SearchResultObject))
                return;

            // A message is opened directly, while a contact or group switches to the contacts tab,
            // picks the matching sub-tab and selects the object there.
            if(((SearchResultObject)item).Value.GetType() == typeof(SMSObject))
            {
                this.UserState.ShowSMS((SMSObject)((SearchResultObject)item).Value);
            }

            if (((SearchResultObject)item).Value.GetType() == typeof(PhoneBookPostObject))
            {
                UserState.SelectedTab = (int)Enums.SMSGuiTabs.Contacts;
                UserState.SelectedContactTab = (int)MessagingUserState.ConteactTabs.Contacts;
                PhoneBookPostObject pbo = (PhoneBookPostObject)(((SearchResultObject)item).Value);
                this.PhoneBook.SelectedPhoneBookPost = pbo;
            }

            if (((SearchResultObject)item).Value.GetType() == typeof(ContactGroupObject))
            {
                UserState.SelectedTab = (int)Enums.SMSGuiTabs.Contacts;
                UserState.SelectedContactTab = (int)MessagingUserState.ConteactTabs.Groups;
                ContactGroupObject cgo = (ContactGroupObject)(((SearchResultObject)item).Value);
                this.Groups.SelectedGroup = cgo;
            }
        }

        public void Refresh()
        {
            UpdateSearchResult();
        }

        public static SearchManager Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new SearchManager();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Each item is cast to SearchResultObject and sorted into three lists by the exact type of
        /// its value; contacts and groups currently being edited are left out, messages never are.
        /// </summary>
        public void DeleteSROFromList(IList items)
        {
            if (items == null)
                return;

            List<SMSObject> smsObjectList = new List<SMSObject>();

            List<PhoneBookPostObject> pboList = new List<PhoneBookPostObject>();
            
            List<ContactGroupObject> cboList = new List<ContactGroupObject>();
            
            foreach (SearchResultObject sro in items)
            {
                if (sro.Value.GetType() == typeof(SMSObject))
                {
                    SMSObject smsObjectToCheck = sro.Value as SMSObject;
                    smsObjectList.Add(smsObjectToCheck);
                }

                if (sro.Value.GetType() == typeof(PhoneBookPostObject))
                {
                    PhoneBookPostObject pboToCheck = sro.Value as PhoneBookPostObject;
                    if (!pboToCheck.IsEditing)
                        pboList.Add(pboToCheck);

                }

                if (sro.Value.GetType() == typeof(ContactGroupObject))
                {
                    ContactGroupObject cboToCheck = sro.Value as ContactGroupObject;
                    if (!cboToCheck.IsEditing)
                        cboList.Add(cboToCheck);
                }
            }


            // The selection counts as all when its size equals the raw result list count; for
            // example, with three hits in the list and three items selected, the delete-all
            // wording is shown.
            bool deleteAll = (smsObjectList.Count + pboList.Count + cboList.Count) == m_result.Count;
            bool multipleEntrys = (smsObjectList.Count + pboList.Count + cboList.Count) > 1;

            string message = String.Empty;
            string caption = String.Empty;
            
            if (deleteAll)
            {
                message = smsMessage.DeleteAllSROQuestion;
                caption = smsMessage.DeleteAll;
            }
            else if (multipleEntrys)
            {
                message = smsMessage.DeleteMultipleSROQuestion;
                caption = smsMessage.DeleteSelected;
            }
            else
            {
                message = smsMessage.DeleteSROQuestion;
                caption = smsMessage.DeleteSelected;
            }

            MbmDialogResult delete_sms_result = MbmPresentation.UserMessage.Show(message, caption,
                                                      MbmMessageBoxButton.YesNo,
                                                      MbmMessageBoxImage.Question);

            // Nothing is deleted unless the user answers Yes; messages are deleted in one call,
            // contacts by an array of their IDs, and groups one at a time.
            if (delete_sms_result == MbmDialogResult.Yes)
            {
                if (smsObjectList.Count > 0)
                {
                    SMSList.DeleteMultipleSMS(smsObjectList, false);
                }

                if (pboList.Count > 0)
                {
                    int i = 0;
                    int[] postIDArr = new int[pboList.Count];
                    foreach (PhoneBookPostObject pbo in pboList)
                    {
                        postIDArr[i++] = pbo.ID;
                    }
                    PhoneBook.DeletePostFromPhoneBook(postIDArr);

                }

                if (cboList.Count > 0)
                {
                    foreach (ContactGroupObject item in cboList)
                    {
                        // Each selected group is resolved again by GroupID in the group
                        // component's current list before removal.
                        ContactGroupObject cgoToRemove = Groups.Groups.First(p => p.GroupID == item.GroupID);
                        if (cgoToRemove != null)
                        {
                            Groups.RemoveGroup(cgoToRemove);
                        }
                    }
                }
            }
            // Runs whether or not anything was deleted, so the list and view are rebuilt from the
            // stores' current contents.
            UpdateSearchResult();
        }
    }
}
