using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;
using Calvalin.Mbm.DataAccess;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.ModelComponent.Mock
{
    /// <summary>
    /// Component class that holds the sending of sms.
    /// </summary>
    internal class SendMessageComponentMock : ModelComponentBase, ISendMessageComponent
    {
        #region Constructor

        /// <summary>
        /// The mock does nothing on construction, so it can be created without a device or any
        /// stored SMS data.
        /// </summary>
        public SendMessageComponentMock()
            
        {
        }
        #endregion

        #region Propertys
        /// <summary>
        /// True if the system is resending messages from outbox.
        /// </summary>
        /// <value><c>true</c> if resending messages from outbox; otherwise, <c>false</c>.</value>
        public bool IsResendingOutbox
        {
            get
            {
                return mIsResendingOutbox;
            }
            set
            {
                mIsResendingOutbox = value;
                // The change notification fires on every set, even when the value is the same, so
                // bound views always re-read the property.
                FirePropertyChanged("IsResendingOutbox");
            }
        }

        private bool mIsResendingOutbox;

        /// <summary>
        /// Gets or sets the name of the last selected receiving contact.
        /// </summary>
        /// <value>The name of the send to contact.</value>
        public string SendToContact
        {
            get
            {
                return mSendToContact;
            }

            set
            {
                mSendToContact = value;
                FirePropertyChanged("SendToContact");
            }
        }
        
        private string mSendToContact;



        public string SendToNumbers
        {
            get
            {
                return mSendToNumbers;
            }
            set
            {
                mSendToNumbers = value;
                FirePropertyChanged("SendToNumbers");
            }
        }
        private string mSendToNumbers;

        /// <summary>
        /// Gets or sets the new SMS.
        /// </summary>
        /// <value>The new SMS.</value>
        public SMSObject NewSMS
        {
            get
            {
                return mNewSMS;
            }
            set
            {
                mNewSMS = value;
                FirePropertyChanged("NewSMS");
            }
        }
        private SMSObject mNewSMS;

        #endregion

        #region Public functions
        /// <summary>
        /// Selection calls are no-ops, so no recipient list is built.
        /// </summary>
        public void AddItemToSelectedSmsContactNumberList(string number, PhoneBookPostObject post)
        {
            
        }

        public void AutoRetrySendOutbox()
        {

        }

        /// <summary>
        /// Cancels the selected phone book posts.
        /// </summary>
        public void CancelSelectedPhoneBookPosts()
        {
        }

        /// <summary>
        /// Clears the selected phone book posts. 
        /// </summary>
        public void ClearSelectedPhoneBookPosts()
        {
        }

        /// <summary>
        /// Clears the SMS text.
        /// </summary>
        public void ClearSmsText()
        {
        }

        /// <summary>
        /// Edits the draft.
        /// </summary>
        /// <param name="p_sms">The p_sms.</param>
        
        public void EditDraft(SMSObject p_sms)
        {
            
        }

        /// <summary>
        /// Edits a forwarded SMS
        /// </summary>
        /// <param name="p_sms">The p_sms.</param>
        public void EditForwardMessage(SMSObject p_sms)
        {
            
        }

        /// <summary>
        /// Prepares to save new sms to drafts under if the user is typing a new SMS and exits.
        /// </summary>
        /// <returns>The new SMS if there are text in the SMS (which means that it has to be saved in draft).</returns>
        public SMSObject PrepereToSaveToDraft()
        {
            // Null tells the caller there is no new SMS text to keep, so nothing is saved as a
            // draft.
            return null;
        }


        /// <summary>
        /// Resends SMSs that where not send
        /// </summary>
        /// <param name="p_sms"></param>
        /// <returns>true if sms was sent</returns>
        public bool ResendSMS(SMSObject p_sms)
        {
            // This always reports success without sending, so callers take their success path.
            return true;
        }

        /// <summary>
        /// Resends an SMS to one specific reciver.
        /// </summary>
        /// <param name="smsObj">The SMS obj.</param>
        /// <param name="reciver">The reciver.</param>
        public void ResendSMSToReceiver(SMSObject smsObj, SMSReciverObject reciver)
        {
            
        }

        /// <summary>
        /// Saves the new SMS to drafts used when a new SMS is exited.
        /// </summary>
        /// <returns>true or false depending on if the function succeded or not, no SMS was saved.</returns>
        public bool SaveSMSToDrafts()
        {
            // This always reports success, although no draft is stored.
            return true;
        }

        /// <summary>
        /// Sends a draft SMS.
        /// </summary>
        /// <param name="p_sms">string - The p_sms.</param>
        /// <returns>true if sms was sent</returns>
        public bool SendDraft(SMSObject p_sms)
        {
            // This always reports success without sending the draft.
            return true;
        }

        /// <summary>
        /// Sends the SMS (the SMS that a user has composed).
        /// </summary>
        /// <returns>true if the SMS was sent.</returns>
        public bool SendSMS()
        {
            // This always reports success without sending the composed SMS.
            return true;
        }

        /// <summary>
        /// Sends an SMS to the contacts in the group.
        /// </summary>
        /// <param name="cgo">The cgo.</param>
        public void SendSMSToGroup(ContactGroupObject cgo)
        {

        }

        public void SendSMSToContact(PhoneBookPostObject pbo)
        {

        }
        #endregion


        #region SMS delegate
        public event SmsContactTextBoxUpdateDelegate SmsNumberUpdate;

        /// <summary>
        /// Fire the SMS delegate
        /// </summary>
        /// <param name="name">name of the phoneBookPost</param>
        public void FireSmsNumberUpdate(string name)
        {
            // The event field is null while nothing has subscribed, and invoking it then would
            // throw NullReferenceException.
            if (SmsNumberUpdate != null)
            {
                SmsNumberUpdate(name);
            }
        }
        #endregion

        #region ModelComponentBase Impl
        protected override bool mCanExecute
        {
            // The mock is always executable, so commands routed to it are never disabled.
            get { return true; }
        }

        /// <summary>
        /// Commands are accepted and ignored.
        /// </summary>
        protected override void HandleCommandExecute(string message)
        {

        }

        #endregion

        #region IModelComponent Impl
        /// <summary>
        /// The mock has nothing to initialize or release.
        /// </summary>
        public override void InitializeComponent()
        {
        }

        public override void Dispose()
        {

        }
        #endregion
    }
}
