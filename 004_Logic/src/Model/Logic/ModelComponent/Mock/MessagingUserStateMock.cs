/*
 * Implements IMessagingUserState with plain state only: each setter stores its value and fires the
 * property's name on every assignment, with no change check. SelectedTab here triggers none of the
 * list refresh or settings rejection that MessagingUserState performs. Every action method has an
 * empty body. The constructor subscribes to the language change of the messaging texts, so the
 * cached sort-order dictionary is dropped and rebuilt with the new texts on its next read.
 */
using Calvalin.Mbm.ModelObject;
using System.Collections.Generic;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Message;

namespace Calvalin.Mbm.ModelComponent.Mock
{
    internal class MessagingUserStateMock : ModelComponentBase, IMessagingUserState
    {
        #region Properties

        /// <summary>
        /// Looked up through MbmPresentation on every access; both the constructor and
        /// SmsSortOrders need it to be available.
        /// </summary>
        private SmsMessage Message
        {
            get { return MbmPresentation.MbmMessage.MessagingMessage; }
        }

        #endregion Properties

        /// <summary>
        /// Subscribing here means every instance drops its cached sort orders on a language change
        /// without any separate setup call.
        /// </summary>
        public MessagingUserStateMock()
        {
            this.Message.LanguageChanged += this.Message_LanguageChanged;
        }

        /// <summary>
        /// Clearing the field makes SmsSortOrders rebuild from the current texts on its next read.
        /// The fired name lets the rebuilt dictionary be picked up.
        /// </summary>
        private void Message_LanguageChanged()
        {
            m_cashedSmsSortOrders = null;

            this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => SmsSortOrders));
        }

        #region IMessagingUserState Members
        /// <summary>
        /// An auto-property, so unlike the other properties here it fires no notification when set.
        /// </summary>
        public int NbrOfSelectedItems { get; set; }

        private SMSObject mClassZeroSMSToShow;
        public SMSObject ClassZeroSMSToShow
        {
            get { return mClassZeroSMSToShow; }
            set
            {
                mClassZeroSMSToShow = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => ClassZeroSMSToShow));
            }
        }

        private SMSObject mSMSToShow;
        public SMSObject SMSToShow
        {
            get { return mSMSToShow; }
            set
            {
                mSMSToShow = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => SMSToShow));
            }
        }

        private int mSelectedContactTab;
        public int SelectedContactTab
        {
            get { return mSelectedContactTab; }
            set
            {
                mSelectedContactTab = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => SelectedContactTab));
            }
        }

        private int mSelectedMessageTab;
        public int SelectedMessageTab
        {
            get { return mSelectedMessageTab; }
            set
            {
                mSelectedMessageTab = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => SelectedMessageTab));
            }
        }

        private int mSelectedSettingsTab;
        public int SelectedSettingsTab
        {
            get { return mSelectedSettingsTab; }
            set
            {
                mSelectedSettingsTab = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => SelectedSettingsTab));
            }
        }

        private int mSelectedTab;
        /// <summary>
        /// Only stores and notifies: no list refresh, no search refresh and no RejectTabChanges
        /// call happens here, unlike MessagingUserState.
        /// </summary>
        public int SelectedTab
        {
            get { return mSelectedTab; }
            set
            {
                mSelectedTab = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => SelectedTab));
            }
        }

        private bool mShowAddNbrFromPhoneBook;
        public bool ShowAddNbrFromPhoneBook
        {
            get { return mShowAddNbrFromPhoneBook; }
            set
            {
                mShowAddNbrFromPhoneBook = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => ShowAddNbrFromPhoneBook));
            }
        }

        private bool mShowClassZeroSms;
        public bool ShowClassZeroSms
        {
            get { return mShowClassZeroSms; }
            set
            {
                mShowClassZeroSms = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => ShowClassZeroSms));
            }
        }

        /// <summary>
        /// Starts false as the field default, whereas MessagingUserState starts ShowInit as true.
        /// </summary>
        private bool mShowInit;
        public bool ShowInit
        {
            get { return mShowInit; }
            set
            {
                mShowInit = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => ShowInit));
            }
        }

        private bool mShowNewSms;
        public bool ShowNewSms
        {
            get { return mShowNewSms; }
            set
            {
                mShowNewSms = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => ShowNewSms));
            }
        }

        private bool mShowSingleSms;

        public bool ShowSingleSms
        {
            get { return mShowSingleSms; }
            set
            {
                mShowSingleSms = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => ShowSingleSms));
            }
        }

        /// <summary>
        /// Built on the first read of SmsSortOrders and cleared by Message_LanguageChanged.
        /// </summary>
        private Dictionary<string, SmsSortOrder> m_cashedSmsSortOrders;

        public Dictionary<string, SmsSortOrder> SmsSortOrders
        {
            get
            {
                // Dictionary.Add throws on a null or duplicate key, so the four sort texts must be
                // non-null and distinct.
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

        /// <summary>
        /// The action methods below change no state and fire nothing. For example, ShowSMS leaves
        /// SMSToShow and ShowSingleSms as they are, and CloseSMS shows no reply prompt.
        /// </summary>
        public void UpdateSMSStatus()
        {

        }

        public void CloseClassZeroSMS()
        {

        }

        public void CloseNewSMSDialog()
        {

        }

        public void CloseReplySMS()
        {
            
        }

        public void CloseSMS()
        {
            
        }

        public void CommandCloseClassZeroSms()
        {
            
        }

        public void CommandOpenAdvancedSettings()
        {
            
        }

        public void ShowNewSMSDialog()
        {
           
        }

        public void ShowSMS(SMSObject sms)
        {
            
        }

        public void ShowClassZeroSMS(SMSObject sms)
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

        #region IMessagingUserState Members


        /// <summary>
        /// Does nothing: no recipient is added, no text is copied and the selected tab stays as it
        /// was.
        /// </summary>
        public void ReplyToSms(SMSObject sms)
        {
            
        }

        #endregion
    }
}
