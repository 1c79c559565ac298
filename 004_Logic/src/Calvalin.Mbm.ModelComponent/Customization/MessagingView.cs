/*
 * Builds one shared messaging screen model and steers it by named GUI states. InitializeComponent
 * fills the messaging model with fixed sample contacts, groups and messages, sets configuration
 * defaults and creates three windows on the main thread. Afterwards, assigning SMSState runs
 * updateSMSProperties, which turns the chosen state into visibility flags, tab indexes, list
 * filters and search parameters on that model. All data lives in the IMessagingModel reached
 * through CustSMS. InitLists seeds the SMSToShow object that the open-message states later edit,
 * and a language change reruns InitLists and reassigns SMSState so the current screen is rebuilt.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Messaging.Windows;
using Calvalin.Mbm.ModelComponent;
using Calvalin.Mbm.ModelObject;
using Calvalin.Mbm.ModelObject.Customization;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.Customization.Windows;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Calvalin.MBM;

namespace Calvalin.Mbm.ModelComponent.Customization
{
    /// <summary>
    /// Only the static Instance property can create this class, because the constructor is private.
    /// It holds no message data of its own: every property and method reads or writes the shared
    /// messaging model through CustSMS, and the three WindowView properties are the only objects it
    /// creates and disposes.
    /// </summary>
    internal class MessagingView : ModelComponentBase
    {
        /// <summary>
        /// Each value is one screen the messaging GUI can show, and each value except the default
        /// case has a branch in updateSMSProperties. The value names are also the keys of
        /// SMSStates, so renaming a member changes the string a caller must pass to look it up.
        /// </summary>
        public enum SMSGUIState
        {
            // Message tabs
            Inbox,
            Drafts,
            Outbox,
            Sent,
            Trash,
            // Contact tabs
            PhoneBook,
            PhoneBookGroups,
            PhoneBookImportExport,
            // New SMS
            NewSMS,
            // Open SMS
            OpenSMSInbox,
            OpenSMSDrafts,
            OpenSMSOutbox,
            OpenSMSSent,
            OpenVCard,
            ClassZeroMessage,
            // Search tabs
            Search,
            SearchAllHit,
            SearchMessages,
            SearchContacts,
            SearchGroups,
            SearchAllNoHit,
            // Setting tab
            SettingsSend,
            SettingsReceive,
            SettingsConfiguration,
            SettingsNumber,
            SettingsSimMemory
        }

        #region Model Data Members

        /// <summary>
        /// SMS component
        /// </summary>
        private WindowView mSMS;
        /// <summary>
        /// Main messaging window view. The setter raises a change notification on every assignment,
        /// even when the same view is assigned again, and builds the notification name from a
        /// lambda that refers to this property rather than from a string literal.
        /// </summary>
        public WindowView SMS
        {
            get { return mSMS; }
            set
            {
                mSMS = value;
                FirePropertyChanged(Calvalin.Mbm.MbmFramework.Text.String.GetName<WindowView>(() => SMS));
            }
        }

        /// <summary>
        /// SMS advanced settings window
        /// </summary>
        private WindowView mSmsSettings;
        /// <summary>
        /// Wraps the advanced settings window. InitializeComponent creates it hidden, and it
        /// follows the same notify-on-every-set pattern as SMS.
        /// </summary>
        public WindowView SmsSettings
        {
            get { return mSmsSettings; }
            set
            {
                mSmsSettings = value;
                FirePropertyChanged(Calvalin.Mbm.MbmFramework.Text.String.GetName<WindowView>(() => SmsSettings));
            }
        }

        /// <summary>
        /// SMS PhoneBook settings window
        /// </summary>
        private WindowView mSmsPhoneBook;
        /// <summary>
        /// Wraps the phone book window. Unlike the other two views, its visibility is never set in
        /// this class.
        /// </summary>
        public WindowView SmsPhoneBook
        {
            get { return mSmsPhoneBook; }
            set
            {
                mSmsPhoneBook = value;
                FirePropertyChanged(Calvalin.Mbm.MbmFramework.Text.String.GetName<WindowView>(() => SmsPhoneBook));
            }
        }

        /// <summary>
        /// Every member reaches the messaging model through this property. It asks ModelFactory on
        /// each access instead of caching the result in a field, so all reads and writes go to
        /// whatever instance the factory returns.
        /// </summary>
        internal IMessagingModel CustSMS
        {
            get { return ModelFactory.GetInstance<IMessagingModel>(); }
        }
        
        /// <summary>
        /// Supplies the sample names, numbers, group names and message texts, and raises the
        /// LanguageChanged event. Because it is read anew on each use, InitLists picks up whatever
        /// texts the source holds at the moment it runs.
        /// </summary>
        private SmsMessage Message
        {
            get { return MbmPresentation.MbmMessage.MessagingMessage; }
        }

        /// <summary>
        /// Lazily built lookup from a state's name to its value, so a string such as "Sent" can be
        /// turned into SMSGUIState.Sent. The dictionary is built on the first get and then reused.
        /// </summary>
        private Dictionary<string, SMSGUIState> mSMSStates = null;
        public Dictionary<string, SMSGUIState> SMSStates
        {
            get
            {
                if (mSMSStates == null)
                {
                    mSMSStates = new Dictionary<string, SMSGUIState>();
                    // Adds one entry per enum member, keyed by its ToString name. Because each
                    // enum name is distinct, no Add call here meets a duplicate key.
                    foreach (SMSGUIState state in Enum.GetValues(typeof(SMSGUIState)))
                    {                        
                        mSMSStates.Add(state.ToString(), state);
                    }
                }

                return mSMSStates;
            }
        }

        /// <summary>
        /// Backing field for SMSState. Its default is the first enum member, Inbox, until the
        /// property is first assigned.
        /// </summary>
        private SMSGUIState m_smsGuiState;
        /// <summary>
        /// The setter always runs updateSMSProperties, even when the value has not changed.
        /// HandleLanguageChanged relies on this: assigning the current state to itself rebuilds the
        /// screen. The model is updated before the notification, so listeners see the new flags and
        /// tabs.
        /// </summary>
        public SMSGUIState SMSState
        {
            get { return m_smsGuiState; }
            set
            {
                m_smsGuiState = value;

                updateSMSProperties();
                FirePropertyChanged("SMSState");
            }
        }

        private static MessagingView mInstance;
        /// <summary>
        /// Creates the single instance on first access and returns the same object afterwards.
        /// There is no locking around the null check.
        /// </summary>
        public static MessagingView Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new MessagingView();
                }
                return mInstance;
            }
        }
        #endregion

        private MessagingView() { }

        #region mCanExecute

        /// <summary>
        /// Always returns true, so any command routed to this component is treated as executable.
        /// </summary>
        protected override bool mCanExecute
        {
            get { return true; }
        }

        #endregion

        #region HandleCommandExecute

        /// <summary>
        /// Ignores the incoming message. Commands reach this component but change nothing here;
        /// screens are switched by assigning SMSState instead.
        /// </summary>
        protected override void HandleCommandExecute(string message)
        {

        }

        #endregion

        #region Initialize SMS
        /// <summary>
        /// Order matters here. The language handler is hooked first, then the lists are seeded,
        /// then the module is marked busy and configuration defaults are written, and the windows
        /// are created last on the main thread. SMS, SmsSettings and SmsPhoneBook stay null until
        /// that main-thread block runs, and Dispose assumes it has.
        /// </summary>
        public override void InitializeComponent()
        {
            Message.LanguageChanged += HandleLanguageChanged;
            // Lists are initalizes first
            this.InitLists();
            
            CustSMS.Device.ModuleState = ModuleState.MSMS_Busy_Reading_Writing; // to block all other modules
            // Configuration
            CustSMS.Configuration.DeliveryReport = false;
            CustSMS.Configuration.RequestReply = false;
            CustSMS.Configuration.AutoRetrySending = false;
            CustSMS.Configuration.MaxConcatenated = 1;
            CustSMS.Configuration.ConnectionType = SMSConnectionType.NOT_USE_WAP;
            CustSMS.Configuration.ValidityPeriod = SMSValidityPeriod.EVERYTHING;
            CustSMS.Configuration.ShowAnimationOnNewSMS = false;
            CustSMS.Configuration.PlaySoundOnNewSMS = false;
            CustSMS.Configuration.UseSIMServiceCenterNumber = true;
            CustSMS.Configuration.ServiceCenter = Message.DummyStringNumber;
            CustSMS.Configuration.SMSMemoryLeft = "23/50";
            CustSMS.Configuration.PhoneBookMemoryLeft = "147/500";

            MbmFramework.Thread.ExecuteOnMainThread(() =>
            {
                // Setup Views
                SMS = ModelObjectFactory.Create<WindowView>();
                SMS.Init(new Messaging.Windows.MainWindow{DataContext = CustSMS});
                SMS.IsVisible = true;

                SmsSettings = ModelObjectFactory.Create<WindowView>();
                SmsSettings.Init(new AdvancedSettingsWindow{DataContext = CustSMS});
                SmsSettings.IsVisible = false;
                
                SmsPhoneBook = ModelObjectFactory.Create<WindowView>();
                SmsPhoneBook.Init(new SMSPhoneBookWindow{DataContext = CustSMS});
            });
        }
    
        /// <summary>
        /// Rebuilds the phone book, groups and message list from fixed sample data on the main
        /// thread at Send priority. The receiver lists below take contacts by position 0 to 5, so
        /// they depend on exactly the six contacts added first. The method also resets the selected
        /// and new SMS and the search manager, so each call returns the model to its initial sample
        /// content.
        /// </summary>
        public void InitLists()
        {
            Calvalin.Mbm.MbmFramework.Thread.ExecuteOnMainThread(DispatcherPriority.Send, () =>
            {
                // If clearing the phone book fails, the exception is logged under this method's
                // name and seeding still goes on. In that case the six contacts are added after
                // whatever entries remained.
                try
                {
                    // Initalize PhoneBook
                    CustSMS.PhoneBook.ThePhoneBook.Clear();
                }
                catch (Exception ex)
                {
                    Calvalin.Mbm.MbmFramework.Debug.LogException(ex, "MessagingView.InitLists");
                }
                
                // Contacts get IDs 1 to 6. The first two get four numbers each; contacts 3 to 6
                // leave OtherNumber unset.
                CustSMS.PhoneBook.ThePhoneBook.Add(new PhoneBookPostObject() 
                {
                    ID = 1,
                    Name = Message.DummyContactName1,
                    MobileNumber = Message.DummyContactNumber1a,
                    HomeNumber = Message.DummyContactNumber1b,
                    WorkNumber = Message.DummyContactNumber1c,
                    OtherNumber = Message.DummyContactNumber1d
                });
                CustSMS.PhoneBook.ThePhoneBook.Add(new PhoneBookPostObject() 
                {
                    ID = 2,
                    Name = Message.DummyContactName2,
                    MobileNumber = Message.DummyContactNumber2a,
                    HomeNumber = Message.DummyContactNumber2b,
                    WorkNumber = Message.DummyContactNumber2c,
                    OtherNumber = Message.DummyContactNumber2d
                });
                CustSMS.PhoneBook.ThePhoneBook.Add(new PhoneBookPostObject() 
                {
                    ID = 3,
                    Name = Message.DummyContactName3,
                    MobileNumber = Message.DummyContactNumber3a,
                    HomeNumber = Message.DummyContactNumber3b,
                    WorkNumber = Message.DummyContactNumber3c
                });
                CustSMS.PhoneBook.ThePhoneBook.Add(new PhoneBookPostObject() 
                {
                    ID = 4,
                    Name = Message.DummyContactName4,
                    MobileNumber = Message.DummyContactNumber4a,
                    HomeNumber = Message.DummyContactNumber4b,
                    WorkNumber = Message.DummyContactNumber4c
                });
                CustSMS.PhoneBook.ThePhoneBook.Add(new PhoneBookPostObject() 
                {
                    ID = 5,
                    Name = Message.DummyContactName5,
                    MobileNumber = Message.DummyContactNumber5a,
                    HomeNumber = Message.DummyContactNumber5b,
                    WorkNumber = Message.DummyContactNumber5c
                });
                CustSMS.PhoneBook.ThePhoneBook.Add(new PhoneBookPostObject() 
                {
                    ID = 6,
                    Name = Message.DummyContactName6,
                    MobileNumber = Message.DummyContactNumber6a,
                    HomeNumber = Message.DummyContactNumber6b,
                    WorkNumber = Message.DummyContactNumber6c
                });
                // Initalize Groups
                if (CustSMS.Groups.Groups == null)
                {
                    // Groups may be null on the first run, so a new collection is created. On
                    // later runs the existing collection is cleared instead, which keeps the same
                    // collection object for anything already bound to it.
                    CustSMS.Groups.Groups = new ObservableCollection<ContactGroupObject>();
                }
                else
                {
                    CustSMS.Groups.Groups.Clear();
                }
                // The four groups get IDs 1 to 4, and all start collapsed. No contact is assigned
                // to a group here.
                CustSMS.Groups.Groups.Add(new ContactGroupObject() 
                { 
                    GroupID = 1, 
                    Name = Message.GroupCollegues, 
                    IsExpanded = false
                });
                CustSMS.Groups.Groups.Add(new ContactGroupObject() 
                { 
                    GroupID = 2, 
                    Name = Message.GroupFamily, 
                    IsExpanded = false
                });
                CustSMS.Groups.Groups.Add(new ContactGroupObject() 
                { 
                    GroupID = 3, 
                    Name = Message.GroupFriends, 
                    IsExpanded = false
                });
                CustSMS.Groups.Groups.Add(new ContactGroupObject() 
                { 
                    GroupID = 4, 
                    Name = Message.GroupOthers,
                    IsExpanded = false
                });
            	// Initialize SMSList
                CustSMS.SMSList.SMSs.Clear();
                
                // Each receiver set points to a phone book entry by list position and copies that
                // contact's mobile number at this moment. Recivers1 uses index 0 (ID 1), Recivers2
                // uses index 1 (ID 2), and Recivers3 uses index 5 (ID 6). Recivers4 holds three
                // receivers: indexes 2, 3 and 4.
                SMSRecivers Recivers1 = new SMSRecivers();
                Recivers1.TheRecivers = new System.Collections.Generic.List<SMSReciverObject>();
                Recivers1.TheRecivers.Add(new SMSReciverObject()
                                              {
                                                  PhoneBookPost = CustSMS.PhoneBook.ThePhoneBook[0],
                                                  PhoneNumber = CustSMS.PhoneBook.ThePhoneBook[0].MobileNumber
                                              });
                // Recivers2 is one object that messages 2, 4, 5 and 6 all reference. A change to
                // its receivers, such as the status write in OpenSMSSent, therefore shows on all
                // four messages.
                SMSRecivers Recivers2 = new SMSRecivers();
                Recivers2.TheRecivers = new System.Collections.Generic.List<SMSReciverObject>();
                Recivers2.TheRecivers.Add(new SMSReciverObject() 
                {
                    PhoneBookPost = CustSMS.PhoneBook.ThePhoneBook[1],
                    PhoneNumber = CustSMS.PhoneBook.ThePhoneBook[1].MobileNumber
                });
                SMSRecivers Recivers3 = new SMSRecivers();
                Recivers3.TheRecivers = new System.Collections.Generic.List<SMSReciverObject>();
                Recivers3.TheRecivers.Add(new SMSReciverObject() 
                {
                    PhoneBookPost = CustSMS.PhoneBook.ThePhoneBook[5],
                    PhoneNumber = CustSMS.PhoneBook.ThePhoneBook[5].MobileNumber
                });
                SMSRecivers Recivers4 = new SMSRecivers();
                Recivers4.TheRecivers = new System.Collections.Generic.List<SMSReciverObject>();
                Recivers4.TheRecivers.Add(new SMSReciverObject() 
                {
                    PhoneBookPost = CustSMS.PhoneBook.ThePhoneBook[2],
                    PhoneNumber = CustSMS.PhoneBook.ThePhoneBook[2].MobileNumber
                });
                Recivers4.TheRecivers.Add(new SMSReciverObject() 
                {
                    PhoneBookPost = CustSMS.PhoneBook.ThePhoneBook[3],
                    PhoneNumber = CustSMS.PhoneBook.ThePhoneBook[3].MobileNumber
                });
                Recivers4.TheRecivers.Add(new SMSReciverObject() 
                {
                    PhoneBookPost = CustSMS.PhoneBook.ThePhoneBook[4],
                    PhoneNumber = CustSMS.PhoneBook.ThePhoneBook[4].MobileNumber
                });
                
                // Message 1 is the only one that is unread, saved on the SIM and stamped with the
                // current time. The others carry fixed timestamps, so the sort orders applied in
                // the Inbox state place message 1 first.
                CustSMS.SMSList.SMSs.Add(new SMSObject() 
                {
                    ID = 1,
                    DateTime = DateTime.Now,
                    IsSMSSavedOnSIM = true,
                    Text = Message.DummySMSInbox1,
                    Recivers = Recivers1,
                    SMSStatus = Calvalin.MBM.SMSStatus.UNREAD
                });
                // Messages 2 to 4 are read messages, 5 and 6 are sent, and 7 is delivered. Message
                // 7 goes to the three contacts in Recivers4.
                CustSMS.SMSList.SMSs.Add(new SMSObject() 
                {
                    ID = 2,
                    DateTime = new DateTime(2009, 6, 2, 10, 45, 38),
                    IsSMSSavedOnSIM = false,
                    Text = Message.DummySMSInbox2,
                    Recivers = Recivers2,
                    SMSStatus = Calvalin.MBM.SMSStatus.READ
                });
                CustSMS.SMSList.SMSs.Add(new SMSObject() 
                {
                    ID = 3,
                    DateTime = new DateTime(2009, 7, 10, 13, 37, 58),
                    IsSMSSavedOnSIM = false,
                    Text = Message.DummySMSInbox3,
                    Recivers = Recivers3,
                    SMSStatus = Calvalin.MBM.SMSStatus.READ
                });
                CustSMS.SMSList.SMSs.Add(new SMSObject() 
                {
                    ID = 4,
                    DateTime = new DateTime(2009, 6, 3, 9, 57, 03),
                    IsSMSSavedOnSIM = false,
                    Text = Message.DummySMSInbox4,
                    Recivers = Recivers2,
                    SMSStatus = Calvalin.MBM.SMSStatus.READ
                });
                CustSMS.SMSList.SMSs.Add(new SMSObject() 
                {
                    ID = 5,
                    DateTime = new DateTime(2009, 6, 2, 17, 21, 14),
                    IsSMSSavedOnSIM = false,
                    Text = Message.DummySMSSent1,
                    Recivers = Recivers2,
                    SMSStatus = Calvalin.MBM.SMSStatus.SENT
                });
                CustSMS.SMSList.SMSs.Add(new SMSObject() 
                {
                    ID = 6,
                    DateTime = new DateTime(2009, 6, 3, 12, 19, 23),
                    IsSMSSavedOnSIM = false,
                    Text = Message.DummySMSSent2,
                    Recivers = Recivers2,
                    SMSStatus = Calvalin.MBM.SMSStatus.SENT
                });
                // Message 7 is the only message with several receivers, which exercises the
                // multi-recipient display.
                CustSMS.SMSList.SMSs.Add(new SMSObject() 
                {
                    ID = 7,
                    DateTime = new DateTime(2009, 6, 24, 14, 44, 7),
                    IsSMSSavedOnSIM = false,
                    Text = Message.DummySMSSent3,
                    Recivers = Recivers4,
                    SMSStatus = Calvalin.MBM.SMSStatus.DELIVERED
                });
                // With the seven adds above this branch is always taken. SMSToShow,
                // ClassZeroSMSToShow and NewSMS then all refer to the same first message object,
                // so an edit through one of them, such as an open state changing its status,
                // appears in the others. The else branch keeps the three properties non-null if
                // the list is ever empty.
                if (CustSMS.SMSList.SMSs.Count > 0)
                {
                    CustSMS.UserState.SMSToShow = CustSMS.SMSList.SMSs[0];
                    CustSMS.UserState.ClassZeroSMSToShow = CustSMS.SMSList.SMSs[0];
                    CustSMS.SendMessage.NewSMS = CustSMS.SMSList.SMSs[0];
                }
                else
                {
                    CustSMS.UserState.SMSToShow = new SMSObject();
                    CustSMS.UserState.ClassZeroSMSToShow = new SMSObject();
                    CustSMS.SendMessage.NewSMS = new SMSObject();
                }
                
                // Initialize Search Object
                CustSMS.SearchManager.InitializeComponent();
                
                // Repeats two configuration values also set in InitializeComponent. Because
                // InitLists reruns on every language change, these two values are reset each time
                // while the other configuration values are left alone.
                CustSMS.Configuration.ValidityPeriod = SMSValidityPeriod.EVERYTHING;
                CustSMS.Configuration.ConnectionType = SMSConnectionType.NOT_USE_WAP;
            });
        }
        
        /// <summary>
        /// Reseeds every list with the texts of the new language, then reassigns SMSState to itself
        /// so that the setter reruns updateSMSProperties. Example: if the screen was OpenSMSSent
        /// showing message 6, InitLists points SMSToShow back at message 1, and the rerun state
        /// then marks message 1 as sent.
        /// </summary>
        private void HandleLanguageChanged()
        {
            InitLists();
            // Force update SMSState to refresh lists
            SMSState = SMSState;
        }
        #endregion
        /// <summary>
        /// Disposes the three views that InitializeComponent created. It assumes the main-thread
        /// block there has already run; otherwise these properties are null.
        /// </summary>
        public override void Dispose()
        {
            SMS.Dispose();
            SmsPhoneBook.Dispose();
            SmsSettings.Dispose();
        }

        /// <summary>
        /// Turns the current SMSState into model settings. The top tab indexes used are 0 for
        /// messages, 1 for a new SMS, 2 for contacts, 3 for settings and 4 for search. The list,
        /// contact and search states also mark the module busy; the new, open, class-zero and
        /// settings states leave ModuleState as it was. In every branch at most one of
        /// ShowSingleSms, ShowNewSms and ShowClassZeroSms is true. Undefined values fall to the
        /// default case and change nothing.
        /// </summary>
        public void updateSMSProperties()
        {
            switch (SMSState)
            {
                // The five message-list states differ only in SelectedMessageTab (0 to 4, in enum
                // order) and in the list filter passed to UpdateLists.
                case SMSGUIState.Inbox:
                    CustSMS.Device.ModuleState = ModuleState.MSMS_Busy_Reading_Writing;  // to block all other modules
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = false;
                    CustSMS.UserState.ShowNewSms = false;
                    CustSMS.UserState.ShowClassZeroSms = false;
                    CustSMS.UserState.SelectedTab = 0;
                    CustSMS.UserState.SelectedMessageTab = 0;
                    CustSMS.SMSList.UpdateLists(SMSGuiTabs.Messages, SMSMessageTabs.Inbox);
                    // Change order to "New messages first", and after that back to "Newest Messages" to show the order within a day
                    CustSMS.SMSList.SortOrder = SmsSortOrder.NEW_FIRST;
                    // The second assignment is the one that stays, so the Inbox is left sorted
                    // newest first after having passed through the new-first order.
                    CustSMS.SMSList.SortOrder = SmsSortOrder.NEWEST_FIRST;
                    break;
                case SMSGUIState.Drafts:
                    CustSMS.Device.ModuleState = ModuleState.MSMS_Busy_Reading_Writing;  // to block all other modules
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = false;
                    CustSMS.UserState.ShowNewSms = false;
                    CustSMS.UserState.ShowClassZeroSms = false;
                    CustSMS.UserState.SelectedTab = 0;
                    CustSMS.UserState.SelectedMessageTab = 1;
                    CustSMS.SMSList.UpdateLists(SMSGuiTabs.Messages, SMSMessageTabs.Drafts);
                    break;
                case SMSGUIState.Outbox:
                    CustSMS.Device.ModuleState = ModuleState.MSMS_Busy_Reading_Writing;  // to block all other modules
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = false;
                    CustSMS.UserState.ShowNewSms = false;
                    CustSMS.UserState.ShowClassZeroSms = false;
                    CustSMS.UserState.SelectedTab = 0;
                    CustSMS.UserState.SelectedMessageTab = 2;
                    CustSMS.SMSList.UpdateLists(SMSGuiTabs.Messages, SMSMessageTabs.Outbox);
                    break;
                case SMSGUIState.Sent:
                    CustSMS.Device.ModuleState = ModuleState.MSMS_Busy_Reading_Writing;  // to block all other modules
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = false;
                    CustSMS.UserState.ShowNewSms = false;
                    CustSMS.UserState.ShowClassZeroSms = false;
                    CustSMS.UserState.SelectedTab = 0;
                    CustSMS.UserState.SelectedMessageTab = 3;
                    CustSMS.SMSList.UpdateLists(SMSGuiTabs.Messages, SMSMessageTabs.Sent);
                    break;
                case SMSGUIState.Trash:
                    CustSMS.Device.ModuleState = ModuleState.MSMS_Busy_Reading_Writing;  // to block all other modules
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = false;
                    CustSMS.UserState.ShowNewSms = false;
                    CustSMS.UserState.ShowClassZeroSms = false;
                    CustSMS.UserState.SelectedTab = 0;
                    CustSMS.UserState.SelectedMessageTab = 4;
                    CustSMS.SMSList.UpdateLists(SMSGuiTabs.Messages, SMSMessageTabs.Trash);
                    break;

                // The contact states set only the contacts tab and its sub-tab (0 phone book, 1
                // groups, 2 import/export). They do not refresh any list.
                case SMSGUIState.PhoneBook:
                    CustSMS.Device.ModuleState = ModuleState.MSMS_Busy_Reading_Writing;  // to block all other modules
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = false;
                    CustSMS.UserState.ShowNewSms = false;
                    CustSMS.UserState.ShowClassZeroSms = false;
                    CustSMS.UserState.SelectedTab = 2;
                    CustSMS.UserState.SelectedContactTab = 0;
                    break;
                case SMSGUIState.PhoneBookGroups:
                    CustSMS.Device.ModuleState = ModuleState.MSMS_Busy_Reading_Writing;  // to block all other modules
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = false;
                    CustSMS.UserState.ShowNewSms = false;
                    CustSMS.UserState.ShowClassZeroSms = false;
                    CustSMS.UserState.SelectedTab = 2;
                    CustSMS.UserState.SelectedContactTab = 1;
                    break;
                case SMSGUIState.PhoneBookImportExport:
                    CustSMS.Device.ModuleState = ModuleState.MSMS_Busy_Reading_Writing;  // to block all other modules
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = false;
                    CustSMS.UserState.ShowNewSms = false;
                    CustSMS.UserState.ShowClassZeroSms = false;
                    CustSMS.UserState.SelectedTab = 2;
                    CustSMS.UserState.SelectedContactTab = 2;
                    break;

                // Each search state writes a fixed query and a fixed set of scopes into
                // SearchManager. This one clears the query and turns all three scopes on, showing
                // an empty search page.
                case SMSGUIState.Search:
                    CustSMS.Device.ModuleState = ModuleState.MSMS_Busy_Reading_Writing;  // to block all other modules
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = false;
                    CustSMS.UserState.ShowNewSms = false;
                    CustSMS.UserState.ShowClassZeroSms = false;
                    CustSMS.SearchManager.SearchString = "";
                    CustSMS.SearchManager.SearchMessages = true;
                    CustSMS.SearchManager.SearchContacts = true;
                    CustSMS.SearchManager.SearchGroups = true;

                    CustSMS.UserState.SelectedTab = 4;
                    break;
                // Fixed query with all three scopes enabled.
                case SMSGUIState.SearchAllHit:
                    CustSMS.Device.ModuleState = ModuleState.MSMS_Busy_Reading_Writing;  // to block all other modules
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = false;
                    CustSMS.UserState.ShowNewSms = false;
                    CustSMS.UserState.ShowClassZeroSms = false;
                    CustSMS.SearchManager.SearchString = "dan";
                    CustSMS.SearchManager.SearchMessages = true;
                    CustSMS.SearchManager.SearchContacts = true;
                    CustSMS.SearchManager.SearchGroups = true;
                    CustSMS.UserState.SelectedTab = 4;
                    break;
                // Searches messages only. Here the scopes are set before the query, whereas the
                // other search states set the query first.
                case SMSGUIState.SearchMessages:
                    CustSMS.Device.ModuleState = ModuleState.MSMS_Busy_Reading_Writing;  // to block all other modules
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = false;
                    CustSMS.UserState.ShowNewSms = false;
                    CustSMS.UserState.ShowClassZeroSms = false;
                    CustSMS.SearchManager.SearchMessages = true;
                    CustSMS.SearchManager.SearchContacts = false;
                    CustSMS.SearchManager.SearchGroups = false;
                    CustSMS.SearchManager.SearchString = "a";
                    CustSMS.UserState.SelectedTab = 4;
                    break;
                // Searches contacts only, with a fixed one-letter query.
                case SMSGUIState.SearchContacts:
                    CustSMS.Device.ModuleState = ModuleState.MSMS_Busy_Reading_Writing;  // to block all other modules
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = false;
                    CustSMS.UserState.ShowNewSms = false;
                    CustSMS.UserState.ShowClassZeroSms = false;
                    CustSMS.SearchManager.SearchMessages = false;
                    CustSMS.SearchManager.SearchGroups = false;
                    CustSMS.SearchManager.SearchContacts = true;
                    CustSMS.SearchManager.SearchString = "s";

                    CustSMS.UserState.SelectedTab = 4;
                    break;
                // Searches groups only, with a fixed one-letter query.
                case SMSGUIState.SearchGroups:
                    CustSMS.Device.ModuleState = ModuleState.MSMS_Busy_Reading_Writing;  // to block all other modules
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = false;
                    CustSMS.UserState.ShowNewSms = false;
                    CustSMS.UserState.ShowClassZeroSms = false;
                    CustSMS.SearchManager.SearchMessages = false;
                    CustSMS.SearchManager.SearchContacts = false;
                    CustSMS.SearchManager.SearchGroups = true;
                    CustSMS.SearchManager.SearchString = "f";
                    CustSMS.UserState.SelectedTab = 4;
                    break;
                // Fixed query with all three scopes enabled.
                case SMSGUIState.SearchAllNoHit:
                    CustSMS.Device.ModuleState = ModuleState.MSMS_Busy_Reading_Writing;  // to block all other modules
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = false;
                    CustSMS.UserState.ShowNewSms = false;
                    CustSMS.UserState.ShowClassZeroSms = false;
                    CustSMS.SearchManager.SearchString = "se";
                    CustSMS.SearchManager.SearchMessages = true;
                    CustSMS.SearchManager.SearchContacts = true;
                    CustSMS.SearchManager.SearchGroups = true;
                    CustSMS.UserState.SelectedTab = 4;
                    break;

                // Shows the compose view on tab 1. It does not mark the module busy and does not
                // touch NewSMS, which still refers to the first message from InitLists.
                case SMSGUIState.NewSMS:
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = false;
                    CustSMS.UserState.ShowNewSms = true;
                    CustSMS.UserState.ShowClassZeroSms = false;
                    CustSMS.UserState.SelectedTab = 1;
                    break;

                // The open states edit whatever object SMSToShow currently holds. After InitLists
                // that object is message 1, so opening it here changes its status from UNREAD to
                // READ. Because ClassZeroSMSToShow and NewSMS point to the same object, they see
                // the change too.
                case SMSGUIState.OpenSMSInbox:
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = true;
                    CustSMS.UserState.ShowNewSms = false;
                    CustSMS.UserState.ShowClassZeroSms = false;
                    CustSMS.UserState.SMSToShow.SMSStatus = Calvalin.MBM.SMSStatus.READ; 
                    // Hack to make sure complete message text is show in textbox, TextBox had to be made as NewLineSensitiveTextBox" control
                    CustSMS.UserState.SMSToShow = CustSMS.UserState.SMSToShow;
                    // Raises a notification named SMSToShow on this component, in addition to the
                    // self-assignment on the model just above.
                    FirePropertyChanged("SMSToShow");
                    CustSMS.UserState.SelectedTab = 0;
                    CustSMS.UserState.SelectedMessageTab = 0;
                    // The GUI status is set after the tab selection, and separately from the
                    // SMSStatus set above, which carries the same meaning.
                    CustSMS.UserState.SMSToShow.Status = SMSGuiStatus.READ;
                    break;
                case SMSGUIState.OpenSMSDrafts:
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = true;
                    CustSMS.UserState.ShowNewSms = false;
                    CustSMS.UserState.ShowClassZeroSms = false;
                    // Marks the shown message as not sent and shows it under the Drafts sub-tab
                    // (1), with the draft GUI status.
                    CustSMS.UserState.SMSToShow.SMSStatus = Calvalin.MBM.SMSStatus.NOT_SENT;
                    CustSMS.UserState.SMSToShow = CustSMS.UserState.SMSToShow;
                    CustSMS.UserState.SelectedTab = 0;
                    CustSMS.UserState.SelectedMessageTab = 1;
                    CustSMS.UserState.SMSToShow.Status = SMSGuiStatus.DRAFT;
                    break;
                case SMSGUIState.OpenSMSOutbox:
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = true;
                    CustSMS.UserState.ShowNewSms = false;
                    CustSMS.UserState.ShowClassZeroSms = false;
                    // Marks the shown message as pending and shows it under the Outbox sub-tab
                    // (2), with the sending GUI status.
                    CustSMS.UserState.SMSToShow.SMSStatus = Calvalin.MBM.SMSStatus.PENDING;
                    CustSMS.UserState.SMSToShow = CustSMS.UserState.SMSToShow;
                    CustSMS.UserState.SelectedTab = 0;
                    CustSMS.UserState.SelectedMessageTab = 2;
                    CustSMS.UserState.SMSToShow.Status = SMSGuiStatus.SENDING;
                    break;
                case SMSGUIState.OpenSMSSent:
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = true;
                    CustSMS.UserState.ShowNewSms = false;
                    CustSMS.UserState.ShowClassZeroSms = false;
                    CustSMS.UserState.SMSToShow.SMSStatus = Calvalin.MBM.SMSStatus.SENT;
                    CustSMS.UserState.SMSToShow = CustSMS.UserState.SMSToShow;
                    CustSMS.UserState.SelectedTab = 0;
                    CustSMS.UserState.SelectedMessageTab = 3;
                    // Sets the status of only the first receiver of the shown message. If that
                    // message shares Recivers2, all messages using that set see the change; for
                    // message 7, only the receiver at phone book index 2 is marked.
                    CustSMS.UserState.SMSToShow.Recivers.GetFirst().SMSStatus = SMSStatus.SENT;
                    CustSMS.UserState.SMSToShow.Status = SMSGuiStatus.SENT;
                    break;
                // Behaves like OpenSMSInbox but without the extra notification on this component.
                // The message object shown is still SMSToShow.
                case SMSGUIState.OpenVCard:
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = true;
                    CustSMS.UserState.ShowNewSms = false;
                    CustSMS.UserState.ShowClassZeroSms = false;
                    CustSMS.UserState.SMSToShow.SMSStatus = Calvalin.MBM.SMSStatus.READ;
                    CustSMS.UserState.SMSToShow = CustSMS.UserState.SMSToShow;
                    CustSMS.UserState.SelectedTab = 0;
                    CustSMS.UserState.SelectedMessageTab = 0;
                    CustSMS.UserState.SMSToShow.Status = SMSGuiStatus.READ;
                    break;

                // Shows the class-zero view, which displays ClassZeroSMSToShow. After InitLists
                // that is the same object as SMSToShow, and no status on it is changed here.
                case SMSGUIState.ClassZeroMessage:
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = false;
                    CustSMS.UserState.ShowNewSms = false;
                    CustSMS.UserState.ShowClassZeroSms = true;
                    CustSMS.UserState.SelectedTab = 0;
                    CustSMS.UserState.SelectedMessageTab = 0;
                    break;

                case SMSGUIState.SettingsSend:
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = false;
                    CustSMS.UserState.ShowNewSms = false;
                    CustSMS.UserState.ShowClassZeroSms = false;
                    CustSMS.UserState.SelectedTab = 3;
                    CustSMS.UserState.SelectedSettingsTab = 0;
                    break;
                case SMSGUIState.SettingsReceive:
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = false;
                    CustSMS.UserState.ShowNewSms = false;
                    CustSMS.UserState.ShowClassZeroSms = false;
                    CustSMS.UserState.SelectedTab = 3;
                    CustSMS.UserState.SelectedSettingsTab = 1;
                    break;
                // Reapplies the same two configuration values as InitLists before the
                // configuration sub-tab is shown, so that page always starts from those values.
                case SMSGUIState.SettingsConfiguration:
                    CustSMS.Configuration.ValidityPeriod = SMSValidityPeriod.EVERYTHING;
                    CustSMS.Configuration.ConnectionType = SMSConnectionType.NOT_USE_WAP;
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = false;
                    CustSMS.UserState.ShowNewSms = false;
                    CustSMS.UserState.ShowClassZeroSms = false;
                    CustSMS.UserState.SelectedTab = 3;
                    CustSMS.UserState.SelectedSettingsTab = 2;
                    break;
                // Sets only the settings sub-tab, to the same index as SettingsConfiguration, and
                // leaves SelectedTab unchanged. The settings tab therefore appears only if an
                // earlier state already selected tab 3.
                case SMSGUIState.SettingsNumber:
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = false;
                    CustSMS.UserState.ShowNewSms = false;
                    CustSMS.UserState.ShowClassZeroSms = false;
                    CustSMS.UserState.SelectedSettingsTab = 2;
                    break;
                // Like SettingsNumber, this leaves SelectedTab as it was and changes only the
                // settings sub-tab, here to 3.
                case SMSGUIState.SettingsSimMemory:
                    CustSMS.UserState.ShowInit = false;
                    CustSMS.UserState.ShowSingleSms = false;
                    CustSMS.UserState.ShowNewSms = false;
                    CustSMS.UserState.ShowClassZeroSms = false;
                    CustSMS.UserState.SelectedSettingsTab = 3;
                    break;

                default:
                    break;
            }
        }
    }
}
