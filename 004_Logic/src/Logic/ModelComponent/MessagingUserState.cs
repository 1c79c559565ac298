/*
 * Holds the messaging view's shared UI state: which main, message, contact and settings tab is
 * selected, which panels are shown, and which SMS (ordinary or class zero) is open. Each setter
 * fires FirePropertyChanged with the property's name. Changing SelectedTab or SelectedMessageTab
 * pulls fresh data from the message store or the search component, and leaving the settings tab
 * calls RejectTabChanges on the configuration. Closing an SMS marks it opened, saves it and
 * updates counters, and may turn into a reply by filling the send-message component and switching
 * to the new-message tab. A single instance is created lazily through Instance.
 */
using System.Collections.Generic;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Message;
using Calvalin.MBM;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.ModelComponent
{
    internal class MessagingUserState : ModelComponentBase, IMessagingUserState
    {
        public enum ConteactTabs
        {
            Contacts = 0,
            Groups = 1
        }

        private bool m_showAddNbrFromPhoneBook;

        #region Properties

        /// <summary>
        /// Read from MbmPresentation on each access; its sort texts become the keys of
        /// SmsSortOrders.
        /// </summary>
        private SmsMessage Message
        {
            get { return MbmPresentation.MbmMessage.MessagingMessage; }
        }

        #region References

        /// <summary>
        /// Each reference property calls ModelComponentFactory.GetInstance on every read instead of
        /// holding a field, so the component is looked up at the moment it is used.
        /// </summary>
        private ISmsConfigComponent Configuration
        {
            get { return ModelComponentFactory.GetInstance<ISmsConfigComponent>(); }
        }

        private IMessageStoreComponent SMSList
        {
            get { return ModelComponentFactory.GetInstance<IMessageStoreComponent>(); }
        }

        private ISendMessageComponent SendMessage
        {
            get { return ModelComponentFactory.GetInstance<ISendMessageComponent>(); }
        }

        private ISearchManager Search
        {
            get { return ModelComponentFactory.GetInstance<ISearchManager>(); }
        }

        #endregion References

        #endregion Properties

        /// <summary>
        /// Starts true because of the initializer on mShowInit.
        /// </summary>
        public bool ShowInit
        {
            get { return mShowInit; }
            set
            {
                mShowInit = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => ShowInit));
            }
        }

        public bool ShowAddNbrFromPhoneBook
        {
            get { return m_showAddNbrFromPhoneBook; }
            set
            {
                m_showAddNbrFromPhoneBook = value;

                FirePropertyChanged(MbmFramework.Text.String.GetName(() => ShowAddNbrFromPhoneBook));
            }
        }

        private bool mShowNewSms;
        private bool mShowSingleSms;
        private bool mShowClassZeroSms;

        private SMSObject mSMSToShow;

        private SMSObject mClassZeroSMSToShow;

        /// <summary>
        /// Tab indices are kept as int and cast to SMSGuiTabs or SMSMessageTabs where they are
        /// used, so a value outside those enums falls to the default cases.
        /// </summary>
        private int m_selectedTab;
        private int m_selectedMessageTab;
        private int m_selectedContactTab;
        private int m_selectedSettingsTab;

        public bool ShowNewSms
        {
            get { return mShowNewSms; }
            set
            {
                mShowNewSms = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => ShowNewSms));
            }
        }

        public bool ShowSingleSms
        {
            get { return mShowSingleSms; }
            set
            {
                mShowSingleSms = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => ShowSingleSms));
            }
        }

        public bool ShowClassZeroSms
        {
            get { return mShowClassZeroSms; }
            set
            {
                mShowClassZeroSms = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => ShowClassZeroSms));
            }
        }

        public SMSObject SMSToShow
        {
            get { return mSMSToShow; }
            set
            {
                mSMSToShow = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => SMSToShow));
            }
        }

        public SMSObject ClassZeroSMSToShow
        {
            get { return mClassZeroSMSToShow; }
            set
            {
                mClassZeroSMSToShow = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => ClassZeroSMSToShow));
            }
        }

        public int SelectedTab
        {
            get { return m_selectedTab; }
            set
            {
                // Leaving the settings tab for any other tab calls RejectTabChanges. This check
                // runs before the equality check, so a same-value assignment on settings does not
                // trigger it. Example: current SMSSettings, value Messages gives RejectTabChanges,
                // then the Messages refresh below.
                if (m_selectedTab == (int)SMSGuiTabs.SMSSettings && value != (int)SMSGuiTabs.SMSSettings)
                {
					Configuration.RejectTabChanges();
                }
  
                if (value != m_selectedTab)
                {
                    // Stored before the switch so that the SelectedTab getter read inside
                    // UpdateLists already yields the new tab.
                    m_selectedTab = value;

                    // Only the Messages and Search tabs refresh their data on entry; Contacts and
                    // any other tab do nothing here.
                    switch ((SMSGuiTabs)m_selectedTab)
                    {
                        case SMSGuiTabs.Messages:
							SMSList.UpdateLists((SMSGuiTabs)SelectedTab, (SMSMessageTabs)SelectedMessageTab);
                            break;
                        case SMSGuiTabs.Search:
                            Search.Refresh();
                            break;
                        case SMSGuiTabs.Contacts:
                            //nothing implemented, because it is not necessary to update when contacts window is opened.
                            break;
                        default:
                            break;
                    }

                    m_selectedTab = value;
                    FirePropertyChanged("NewSMS");
                    FirePropertyChanged(MbmFramework.Text.String.GetName(() => SelectedTab));
                }
            }
        }

        public int SelectedMessageTab
        {
            get { return m_selectedMessageTab; }
            set
            {
                // Only a real change refreshes. The field is stored first, so UpdateLists receives
                // the new message tab together with the current main tab. Example: main tab
                // Messages, switching from Inbox to Sent calls UpdateLists(Messages, Sent).
                if (value != m_selectedMessageTab)
                {
                    m_selectedMessageTab = value;
                    SMSList.UpdateLists((SMSGuiTabs)SelectedTab, (SMSMessageTabs)SelectedMessageTab);
                    FirePropertyChanged(MbmFramework.Text.String.GetName(() => SelectedMessageTab));
                }
            }
        }

        public int SelectedContactTab
        {
            get { return m_selectedContactTab; }
            set
            {
                m_selectedContactTab = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => SelectedContactTab));
            }
        }

        public int SelectedSettingsTab
        {
            get { return m_selectedSettingsTab; }
            set
            {
                m_selectedSettingsTab = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => SelectedSettingsTab));
            }
        }

        /// <summary>
        /// Built on the first read of SmsSortOrders and dropped by OnMessageLanguageChanged, so the
        /// keys follow the current language texts.
        /// </summary>
        private Dictionary<string, SmsSortOrder> m_cashedSmsSortOrders;

        public Dictionary<string, SmsSortOrder> SmsSortOrders
        {
            get
            {
                // Dictionary.Add throws on a null or duplicate key, so the four sort texts from
                // Message must be non-null and distinct.
                if (m_cashedSmsSortOrders == null)
                {
                    m_cashedSmsSortOrders = new Dictionary<string, SmsSortOrder>();
                    m_cashedSmsSortOrders.Add(Message.SortDateAsc, SmsSortOrder.DateTimeAsc);
                    m_cashedSmsSortOrders.Add(Message.SortDateDesc, SmsSortOrder.DateTimeDesc);
                    m_cashedSmsSortOrders.Add(Message.SortNameAsc, SmsSortOrder.AlphabeticallyAsc);
                    m_cashedSmsSortOrders.Add(Message.SortNameDesc, SmsSortOrder.AlphabeticallyDesc);
                }
                return m_cashedSmsSortOrders;
            }
        }

        private int mNbrOfSelectedItems;

        public int NbrOfSelectedItems
        {
            get { return mNbrOfSelectedItems; }
            set
            {
                mNbrOfSelectedItems = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => NbrOfSelectedItems));
            }
        }



        /// <summary>
        /// Marks the shown SMS as opened only while it is still Unopened, then saves it and updates
        /// the Unopened counter. With nothing shown or an already opened SMS it does nothing, so
        /// repeated calls are harmless.
        /// </summary>
        public void UpdateSMSStatus()
        {
            if (SMSToShow != null && SMSToShow.SMSStatus == SMSStatus.Unopened)
            {
                SMSToShow.SMSStatus = SMSStatus.Opened;
                this.SMSList.UpdateSms(SMSToShow);
				this.SMSList.UpdateCounters(SMSStatus.Unopened);
            }
        }

        /// <summary>
        /// If the shown SMS requests a reply that has not been sent, the user gets a Yes/No prompt.
        /// Yes turns the close into a reply and returns with SMSToShow still set. No, no prompt or
        /// no SMS falls through to refreshing the lists and clearing the view.
        /// </summary>
        public void CloseSMS()
        {
            if (SMSToShow != null)
            {
                // Marking opened happens before the prompt, so the SMS counts as read whatever the
                // user answers.
                this.UpdateSMSStatus();
                if ((SMSToShow.IsReplyRequested && !SMSToShow.HasReplied))
                {
                    MbmDialogResult dialogResult = MbmPresentation.UserMessage.Show(MbmPresentation.MbmMessage.MessagingMessage.MessageBoxReplyRequestReplyText,
                                                                     MbmPresentation.MbmMessage.MessagingMessage.MessageBoxReplyRequestHeading,
                                                                     MbmMessageBoxButton.YesNo,
                                                                     MbmMessageBoxImage.Question);
                    if (dialogResult == MbmDialogResult.Yes)
                    {
                        // The reply goes to the first entry of Recivers. If there is none, no
                        // number is added, but the text and reply reference are still set.
                        SMSReciverObject Receiver = SMSToShow.Recivers.GetFirst();
                        if (Receiver != null)
                        {
                            PhoneBookPostObject post = Receiver.PhoneBookPost;
                            string phone = SMSToShow.Recivers.GetFirst().PhoneNumber;
                            SendMessage.AddItemToSelectedSmsContactNumberList(phone, post);
                        }

                        // With IncludeSMSBodyInReply the original text is copied in; otherwise any
                        // existing NewSMS text is overwritten with an empty string.
                        if (Configuration.IncludeSMSBodyInReply)
                        {
                            SendMessage.NewSMS.Text = SMSToShow.Text;
                        }
                        else
                        {
                            SendMessage.NewSMS.Text = "";
                        }
                        SendMessage.NewSMS.ReplyReference = SMSToShow;

                        // Returning here skips the list refresh and keeps SMSToShow;
                        // ShowNewSMSDialog hides the single view through ShowSingleSms instead.
                        ShowNewSMSDialog();
                        return;
                    }
                }
            }

            // The refresh uses the current tab pair; the view is cleared afterwards.
            SMSList.UpdateLists((SMSGuiTabs)SelectedTab, (SMSMessageTabs)SelectedMessageTab);
            SMSToShow = null;
            ShowSingleSms = false;
            FirePropertyChanged(MbmFramework.Text.String.GetName(() => ShowSingleSms));
            FirePropertyChanged(MbmFramework.Text.String.GetName(() => SMSToShow));
        }

        #region Private methods

        private void InitEvents()
        {
            Message.LanguageChanged += OnMessageLanguageChanged;
        }

        /// <summary>
        /// Dropping the cache makes the next read of SmsSortOrders rebuild its keys from the texts
        /// then current in Message. The SmsSortOrders name is fired so the rebuilt dictionary can
        /// be picked up.
        /// </summary>
        void OnMessageLanguageChanged()
        {
            m_cashedSmsSortOrders = null;
            FirePropertyChanged(MbmFramework.Text.String.GetName(() => SmsSortOrders));
        }

        #endregion Private methods

        #region Singleton object

        private static MessagingUserState mInstance;

        /// <summary>
        /// Created on first read and reused afterwards; because the constructor is private, this is
        /// the only way to obtain the component.
        /// </summary>
        public static MessagingUserState Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new MessagingUserState();
                }
                return mInstance;
            }
        }

        private bool mShowInit = true;

        private MessagingUserState() { }

        #endregion

        #region IModelComponent Members

        public override void InitializeComponent()
        {
        }

        private void SyncronizeComponent()
        {
        }

        public override void Dispose()
        {
        }

        #endregion

        #region IModelComponentBase Members

        protected override bool mCanExecute
        {
            get { return true; }
        }

        /// <summary>
        /// Routes command strings to handlers: "CloseClassZeroSms" clears the class zero view and
        /// "OpenAdvancedSettings" fires a model event. Any other string is ignored.
        /// </summary>
        protected override void HandleCommandExecute(string message)
        {
            switch (message)
            {
                case "CloseClassZeroSms":
                    this.CommandCloseClassZeroSms();
                    break;
                case "OpenAdvancedSettings":
                    this.CommandOpenAdvancedSettings();
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region IMessagingUserState Members

        /// <summary>
        /// Goes through the SelectedTab setter, so leaving settings still calls RejectTabChanges
        /// and the tab change is notified. ShowNewSms is not touched here.
        /// </summary>
        public void ShowNewSMSDialog()
        {
            SelectedTab = (int)SMSGuiTabs.NewMessage;
            ShowSingleSms = false;
        }

        public void CloseNewSMSDialog()
        {
            ShowNewSms = false;
        }

        /// <summary>
        /// Only fires the "ShowClassZeroSms" model event with the SMS; ClassZeroSMSToShow and
        /// ShowClassZeroSms are not set here.
        /// </summary>
        public void ShowClassZeroSMS(SMSObject sms)
        {
            FireModelEvent("ShowClassZeroSms", sms);
        }

        /// <summary>
        /// Clears both class zero values, and each setter fires its own notification.
        /// </summary>
        public void CloseClassZeroSMS()
        {
            ClassZeroSMSToShow = null;
            ShowClassZeroSms = false;
        }

        /// <summary>
        /// SMSToShow is set to null and fired before the new SMS is assigned, so observers see a
        /// change even when the same object is shown again. The sms argument must not be null,
        /// because IsAcknowledged is set on it.
        /// </summary>
        public void ShowSMS(SMSObject sms)
        {
            SMSToShow = null;
            FirePropertyChanged(MbmFramework.Text.String.GetName(() => SMSToShow));
            this.ShowSingleSms = true;
            this.SMSToShow = sms;
            this.SMSToShow.IsAcknowledged = true;

            FirePropertyChanged(MbmFramework.Text.String.GetName(() => ShowSingleSms));
            FirePropertyChanged(MbmFramework.Text.String.GetName(() => SMSToShow));
        }

        /// <summary>
        /// Same cleanup as the non-reply path of CloseSMS, without the reply prompt: the SMS is
        /// marked opened, the lists are refreshed and the view is cleared.
        /// </summary>
        public void CloseReplySMS()
        {
            this.UpdateSMSStatus();
            SMSList.UpdateLists((SMSGuiTabs)SelectedTab, (SMSMessageTabs)SelectedMessageTab);
            this.SMSToShow = null;
            this.ShowSingleSms = false;
            return;
        }

        public void CommandOpenAdvancedSettings()
        {
            FireModelEvent("OpenAdvancedSettings");
        }

        public void CommandCloseClassZeroSms()
        {
            CloseClassZeroSMS();
        }

        /// <summary>
        /// Clears the text and the selected recipients, then adds the first receiver's number and
        /// phone book post. The body is copied only when IncludeSMSBodyInReply is set; otherwise
        /// the text stays cleared. The first receiver must exist, since its members are read
        /// without a null check.
        /// </summary>
        public void ReplyToSms(SMSObject sms)
        {
            SendMessage.ClearSmsText();
            SendMessage.ClearSelectedPhoneBookPosts();

            PhoneBookPostObject post = sms.Recivers.GetFirst().PhoneBookPost;
            string phone = sms.Recivers.GetFirst().PhoneNumber;
            SendMessage.AddItemToSelectedSmsContactNumberList(phone, post);
            if (Configuration.IncludeSMSBodyInReply)
            {
                SendMessage.NewSMS.Text = sms.Text;
            }

            // The tab is switched before CloseReplySMS, so its UpdateLists call receives
            // NewMessage as the main tab.
            SelectedTab = (int)SMSGuiTabs.NewMessage;
            CloseReplySMS();
        }

        #endregion
    }
}
