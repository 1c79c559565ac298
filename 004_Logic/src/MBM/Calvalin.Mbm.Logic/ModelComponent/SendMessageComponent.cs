/*
 * Handles writing and sending SMS messages. It holds the message being edited (NewSMS), the
 * recipient text shown to the user (SendToContact) and a list of phone-book numbers picked for
 * that text. When a send is triggered, the recipient text is turned into numbers, receiver objects
 * are built, and each receiver is passed to the device interface. The device reports results
 * through an SMS_SENT callback, registered at initialization, which finds the stored SMS by
 * delivery reference, updates its status and may resend. Drafts, resends and outbox retries all
 * reuse the same send path by swapping NewSMS and the recipient text before calling SendSMS.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Calvalin.MBM;
using Calvalin.Mbm.ModelObject;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.Enums;
using System.Text.RegularExpressions;

namespace Calvalin.Mbm.ModelComponent
{
    /// <summary>
    /// Reached only through Instance because the constructor is private. All command handlers share
    /// the composition state held here, so methods that send or edit on behalf of another message
    /// save, replace or clear that state as they go.
    /// </summary>
    internal class SendMessageComponent: ModelComponentBase, ISendMessageComponent
    {
        /// <summary>
        /// Semicolon-separated numbers to send to. ReadyToSendSMS and PrepereToSaveToDraft write
        /// this field directly, which raises no change notification. ParseNumberString reads it and
        /// then empties it through the property.
        /// </summary>
        private string m_sendToNumbers;
        /// <summary>
        /// When true, ParseNumberString treats m_sendToNumbers as already resolved and does not
        /// call GetNumbersFromSendToContact. A second resolution would differ from the first
        /// because the first pass marks picks as Added. Consumed picks no longer match, so their
        /// labels would fall through to a phone-book lookup or be kept as literal text.
        /// </summary>
        private bool alreadyGotSendToNumbers = false;
        /// <summary>
        /// Backing field for IsResendingOutbox. AutoRetrySendOutbox sets it to true while it runs,
        /// and ReadyToSendSMS then leaves the new-SMS dialog and the message view alone.
        /// </summary>
        private bool m_IsResendingOutbox = false;
        private SMSObject mNewSMS;
        /// <summary>
        /// One entry per number picked for the current message. Name holds the exact label written
        /// into SendToContact: the contact name, or "name type-label" when several numbers of one
        /// contact are picked. Both validation and number resolution look entries up by this label.
        /// </summary>
        private List<SelectedSmsContactNumber> selectedSmsContactNumberList = new List<SelectedSmsContactNumber>();
        /// <summary>
        /// Snapshot of the picks as they were before the latest rebuild. ParseContacts removes
        /// these labels from the typed text before appending the current labels, so picking again
        /// replaces earlier labels instead of repeating them.
        /// </summary>
        private List<SelectedSmsContactNumber> copySelectedSmsContactNumberList = new List<SelectedSmsContactNumber>();

        public bool IsResendingOutbox 
        {
            get { return m_IsResendingOutbox; }
            set
            {
                m_IsResendingOutbox = value;
                // The property name comes from an expression, so renaming the property keeps the
                // notification name in step.
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => this.IsResendingOutbox));
            }
        }

        // Public so GUI can access it without going thru user state
        /// <summary>
        /// Message that user is writing in new SMS dialog
        /// </summary>
        public SMSObject NewSMS
        {
            get
            {
                return mNewSMS;
            }
            set
            {
                mNewSMS = value;
                // Fires on every assignment, even when the same object is assigned again.
                // ReadyToSendSMS relies on this when it swaps in a fresh message.
                this.FirePropertyChanged("NewSMS");
            }
        }

        public string SendToNumbers
        {
            get
            {
                return m_sendToNumbers;
            }
            set
            {
                m_sendToNumbers = value;
                // Setting this through the property notifies listeners. Methods that must not
                // notify write m_sendToNumbers instead.
                this.FirePropertyChanged("SendToNumbers");
            }
        }

        /// <summary>
        /// Text that matches the phone-number pattern but is longer than 20 characters is still
        /// rejected by AllowedPhoneNumberCharacter.
        /// </summary>
        private const int MAX_SMS_NUMBER_LENGTH = 20;
        public const string NoPhoneNumberSymbol = "T";

        /// <summary>
        /// Result of validating recipient text. PhoneBook means the text is accepted. Each other
        /// value selects how AllowedPhoneNumberCharacter builds the replacement text.
        /// </summary>
        private enum ChangedSmsContact { PhoneBook, PhoneNumber, ContactNameLonger, ContactNameShorter};
        /// <summary>
        /// Which of a phone-book post's four number fields a pick came from. NotDefined means the
        /// number matched none of them.
        /// </summary>
        public enum SelectedPhoneNumber { NotDefined, Mobile, Work, Home, Other};

        /// <summary>
        /// A single picked number with its display label, the phone-book post ID and the source
        /// field. Only Added can change after construction.
        /// </summary>
        private class SelectedSmsContactNumber
        {
            private string number;
            private string name;
            private int id;
            private SelectedPhoneNumber selectedNumber;
            private bool added;

            public string Number
            {
                get { return number; }
            }

            public string Name
            {
                get { return name; }
            }

            public int Id
            {
                get { return id; }
            }

            public SelectedPhoneNumber SelectedNumber
            {
                get { return selectedNumber; }
            }

            /// <summary>
            /// Set by GetNumbersFromSendToContact once this entry has supplied its number. A later
            /// occurrence of the same label then resolves to the next unconsumed entry with that
            /// label. New and copied entries start out false.
            /// </summary>
            public bool Added
            {
                get { return added; }
                set { added = value; }
            }

            public SelectedSmsContactNumber(string number, string name, int id, SelectedPhoneNumber selectedNumber)
            {
                this.number = number;
                this.name = name;
                this.id = id;
                this.selectedNumber = selectedNumber;
                this.added = false;
            }

        }

        /// <summary>
        /// Sets sendToContact and checks if inputbox is ok, if not it shows a warning to user on
        /// what is wrong and resets the sendToContact.
        /// </summary>
        public event SmsContactTextBoxUpdateDelegate SmsNumberUpdate;

        /// <summary>
        /// Validation happens after the new value is stored. When it fails, the GUI gets
        /// replacement text through SmsNumberUpdate, no PropertyChanged is raised, and the field
        /// keeps the rejected value until the GUI writes the replacement back through this setter.
        /// </summary>
        public string SendToContact
        {
            get
            {
                return sendToContact;
            }
            set
            {
                // The previous text is needed so validation can restore it, or compare lengths to
                // tell whether the user shortened or lengthened the text.
                string backupText = sendToContact;
                sendToContact = value;
                string newText = "";
                if (!AllowedPhoneNumberCharacter(value, backupText, out newText))
                {
                    if (SmsNumberUpdate != null)
                        SmsNumberUpdate(newText);
                    return;
                }
                FirePropertyChanged("SendToContact");
            }
        }
        
        /// <summary>
        /// Backing field for SendToContact. AutoRetrySendOutbox writes it directly so that
        /// restoring saved text skips validation.
        /// </summary>
        private string sendToContact = string.Empty;
        /// <summary>
        /// Static lock that stops SMS_SENT callbacks from updating message and receiver state at
        /// the same time.
        /// </summary>
        static private object onSMSSentEventLock = new object();

        /// <summary>
        /// Returns true only when every entry is acceptable. The first pass marks entries whose
        /// trimmed text equals a pick label as validated. The second pass stops at the first
        /// unvalidated entry that fails the number pattern or is over 20 characters. If every pick
        /// is still present, the bad entry counts as a mistyped number and the old text is
        /// restored. Otherwise a pick label was edited: shortening drops the broken label, and
        /// lengthening restores the old text.
        /// </summary>
        private bool AllowedPhoneNumberCharacter(string contactList, string backupText, out string newText)
        {
            ChangedSmsContact changedContactInSmsBox = ChangedSmsContact.PhoneBook;
            List<SmsContact> smsContactList = new List<SmsContact>();
            bool result = false;
            string[] contactArray = new string[0];
            int numberOfValids = 0;
            // Splitting on ';' leaves surrounding spaces and a trailing segment after the last
            // separator. The empty check skips only segments that are fully empty.
            contactArray = contactList.Split(';');

            foreach (string contactItem in contactArray)
            {
                if (contactItem != "")
                {
                    SmsContact smsContactItem = new SmsContact(contactItem.Trim());
                    // Picks match by exact label, so any single character typed into or deleted
                    // from "Anna" stops it from validating.
                    var item = selectedSmsContactNumberList.Where(post => (post.Name == smsContactItem.Contact));
                    if (item.Count() > 0)
                    {
                        SelectedSmsContactNumber selectedSmsContactNumber = item.First();
                        if (smsContactItem.Contact == selectedSmsContactNumber.Name)
                        {
                            smsContactItem.IsValidated = true;
                            smsContactItem.Id = selectedSmsContactNumber.Id;
                            numberOfValids++;
                        }
                    }
                    smsContactList.Add(smsContactItem);
                }
            }
            // The pattern comes from the framework's phone-number validator and is applied to the
            // untrimmed segment.
            Regex regex = new Regex(MbmFramework.Text.PhoneNumberValidator.PhoneNumberRegexStr);

            foreach (string contact in contactArray)
            {
                if(contact != "")
                {
                    // Looked up by trimmed text. When two segments are identical, both map to the
                    // first SmsContact, so only that one gets flagged.
                    SmsContact smsContactItem = smsContactList.Where(post => post.Contact == contact.Trim()).First();

                    // Validated pick labels skip the number checks entirely, because they are
                    // names rather than numbers.
                    if(!smsContactItem.IsValidated)
                    {
                        if (!regex.IsMatch(contact))
                        {
                            // Every pick label is still intact, so the failing segment must be a
                            // number the user is typing. The whole edit is rejected.
                            if(numberOfValids == selectedSmsContactNumberList.Count)
                            {
                                changedContactInSmsBox = ChangedSmsContact.PhoneNumber;
                            }
                            else if(backupText.Length > contactList.Length)
                            {
                                changedContactInSmsBox = ChangedSmsContact.ContactNameShorter;
                            }
                            else
                            {
                                changedContactInSmsBox = ChangedSmsContact.ContactNameLonger;
                            }
                            smsContactItem.NotValid = true;
                            // Only the first failing segment is examined. Later segments are never
                            // flagged.
                            break;
                        }
                        if (contact.Length > MAX_SMS_NUMBER_LENGTH)
                        {
                            changedContactInSmsBox = ChangedSmsContact.PhoneNumber;
                            smsContactItem.NotValid = true;
                            break;
                        }
                    }
                }
            }
            
            // The out value is empty for accepted text. The setter ignores it in that case.
            newText = "";
            switch(changedContactInSmsBox)
            {
                case ChangedSmsContact.PhoneBook:
                    result = true;
                    break;
                case ChangedSmsContact.PhoneNumber:
                    newText = backupText;
                    break;
                case ChangedSmsContact.ContactNameShorter:
                    // Continuing the example, only "Bo" is flagged, so the rebuilt text keeps
                    // "Anna; " and drops the damaged label in one step.
                    foreach (SmsContact smsContactItem in smsContactList)
                    {
                        if (smsContactItem.NotValid == false)
                            newText += smsContactItem.Contact + "; ";
                    }
                    break;
                case ChangedSmsContact.ContactNameLonger:
                    newText = backupText;
                    break;            
            }
            return result;
        }

        /// <summary>
        /// One segment of the recipient text while it is being validated. Id stays -1 until the
        /// segment matches a pick.
        /// </summary>
        private class SmsContact
        {
            private string contact;
            private bool isValidated;
            private int id;
            private bool notValid;

            public string Contact
            {
                get { return contact; }
            }

            public bool IsValidated
            {
                get { return isValidated; }
                set { isValidated = value; }
            }

            public int Id
            {
                get { return id; }
                set { id = value; }
            }

            public bool NotValid
            {
                get { return notValid; }
                set { notValid = value; }
            }

            public SmsContact(string contact)
            {
                this.contact = contact;
                id = -1;
                notValid = false;
            }
        }

        /// <summary>
        /// Each of these properties asks ModelComponentFactory for the collaborating component on
        /// every access instead of storing a reference.
        /// </summary>
        ISmsConfigComponent Configuration
        {
            get { return ModelComponentFactory.GetInstance<ISmsConfigComponent>(); }
        }

        IMessagingUserState UserState
        {
            get { return ModelComponentFactory.GetInstance<IMessagingUserState>(); }
        }

        IDeviceComponent Device
        {
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }

        IMessageStoreComponent SMSList
        {
            get { return ModelComponentFactory.GetInstance<IMessageStoreComponent>(); }
        }

        IPhoneBook PhoneBook
        {
            get { return ModelComponentFactory.GetInstance<IPhoneBook>(); }
        }

        IEditMessageComponent EditMessage
        {
            get { return ModelComponentFactory.GetInstance<IEditMessageComponent>(); }
        }

        Calvalin.Mbm.Message.SmsMessage Message
        { 
            // User-visible texts, including the number-type labels added to pick names, come from
            // the presentation layer's message set.
            get { return MbmPresentation.MbmMessage.MessagingMessage; } 
        }

         /// <summary>
         /// Created lazily on first access and returned unchanged after that.
         /// </summary>
         public static SendMessageComponent Instance
         {
             get
             {
                 if (mInstance == null)
                    mInstance = new SendMessageComponent();

                 return mInstance;
             }
         }

         private static SendMessageComponent mInstance = null;
         private SendMessageComponent()
        {
        }
        
        #region IModelComponent Members

        /// <summary>
        /// Events are registered before any automatic retry, so results from sends started by the
        /// retry reach OnSMSSentEvent. A retry runs immediately only when the device module is past
        /// ACTIVATED and the configuration enables automatic retry.
        /// </summary>
        public override void InitializeComponent()
        {
            NewSMS = ModelObjectFactory.Create<SMSObject>();

            InitEvents();

            if (this.Device.ModuleState > ModuleState.ACTIVATED && Configuration.AutoRetrySending)
                AutoRetrySendOutbox();
        }

        private void InitEvents()
        {
            // State changes are watched so that queued outbox messages are retried when service
            // returns.
            Device.ModuleStateUpdated += new Calvalin.Mbm.Modem.ModuleStateUpdatedEventHandler(HandleDeviceModuleStateUpdated);
            // The callback is registered first and notifications are started second. This order
            // ensures no SMS_SENT event is raised before a handler is in place.
            this.Device.Interface.RegisterCallback(MBM.EventType.SMS_SENT, new MBM.SMSSentEventhandler(OnSMSSentEvent));
            this.Device.Interface.StartNotify(MBM.EventType.SMS_SENT);
        }

        private void HandleDeviceModuleStateUpdated(object sender, Calvalin.Mbm.Modem.ModuleStateUpdatedEventArgs e)
        {
            // Retries only on a transition from no service to service, not on every state change.
            if (this.Device.IsModuleStateFromNoServiceToService(e.NewValue, e.OldValue))
            {
                AutoRetrySendOutbox();
            }
        }

        private void SyncronizeComponent()
        {
        }

        public override void Dispose()
        {
        }

        #endregion

        #region ICommand Members


        protected override bool mCanExecute
        {
            // Every command is always allowed to run.
            get { return true; }
        }



        protected override void HandleCommandExecute(string message)
        {
            // Unknown command strings fall through the switch and are ignored.
            switch (message)
            {
                case CommandConstants.OpenPhoneBookToPickContacts:
                    CommandOpenPhoneBookToPickContacts();
                    break;
                case CommandConstants.SendSms:
                    CommandSendSms();
                    break;
                case CommandConstants.SaveNewSmsAsDraft:
                    CommandSaveNewSmsAsDraft();
                    break;
                case CommandConstants.ClearNewSms:
                    CommandClearNewSms();
                    break;
                case CommandConstants.AddContactsFromPhoneBookToSmsOk:
                    CommadAddContactsFromPhoneBookToSmsOk();
                    break;
                case CommandConstants.AddContactsFromPhoneBookToSmsCancel:
                    CommandAddContactsFromPhoneBookToSmsCancel();
                    break;
                case CommandConstants.AddContactsFromPhoneBookToSmsClear:
                    CommandAddContactsFromPhoneBookToSmsClear();
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Works out which field of the post holds the number, checking mobile, work, home and then
        /// other, and ticks that field's selection flag. With a real post, the match is recorded as
        /// a pick labelled with the post name, and the name is appended to the recipient text. With
        /// a null post, a factory-created post stands in only for the matching step. Just the raw
        /// number is appended, and no pick is recorded.
        /// </summary>
        public void AddItemToSelectedSmsContactNumberList(string number, PhoneBookPostObject post)
        {
            SelectedPhoneNumber selectedNumber = SelectedPhoneNumber.NotDefined;
            string postName = string.Empty;
            PhoneBookPostObject originalPost = post;
            if (post != null)
            {
                postName = post.Name;
            }
            else
            {
                post = ModelObjectFactory.Create<PhoneBookPostObject>();
            }
                        
            // The phone-book matching helper decides equality, so formatting differences between
            // the stored and given number are handled there rather than here.
            if (Calvalin.Mbm.ModelComponent.PhoneBook.IsNbrsMatching(post.MobileNumber, number))
            {
                post.MobileNumberIsSelected = true;
                selectedNumber = SelectedPhoneNumber.Mobile;
            }
            else if (Calvalin.Mbm.ModelComponent.PhoneBook.IsNbrsMatching(post.WorkNumber, number))
            {
                post.WorkNumberIsSelected = true;
                selectedNumber = SelectedPhoneNumber.Work;
            }
            else if (Calvalin.Mbm.ModelComponent.PhoneBook.IsNbrsMatching(post.HomeNumber, number))
            {
                post.HomeNumberIsSelected = true;
                selectedNumber = SelectedPhoneNumber.Home;
            }
            else if (Calvalin.Mbm.ModelComponent.PhoneBook.IsNbrsMatching(post.OtherNumber, number))
            {
                post.OtherNumberIsSelected = true;
                selectedNumber = SelectedPhoneNumber.Other;
            }

            if (originalPost != null)
            {
                // The stored number is trimmed, but the label is the post name exactly as stored.
                // The recipient text must contain that exact name for the pick to validate later.
                selectedSmsContactNumberList.Add(new SelectedSmsContactNumber(number.Trim(), post.Name, post.ID, selectedNumber));
                // AddContact goes through the SendToContact setter, so the grown text is validated
                // at once.
                AddContact(post.Name);
            }
            else
            {
                AddContact(number);
            }
        }

        /// <summary>
        /// Adds only items not already present, comparing label, ID, number and field but not
        /// Added. A null array is ignored.
        /// </summary>
        private void AddItemToSelectedSmsContactNumberList(SelectedSmsContactNumber[] items)
        {
            if (items != null)
            {
                foreach (SelectedSmsContactNumber item in items)
                {
                    var isContained = selectedSmsContactNumberList.Where(post => (post.Name == item.Name && post.Id == item.Id && post.Number == item.Number && post.SelectedNumber == item.SelectedNumber)); ;
                    if (isContained.Count() == 0)
                    {
                        selectedSmsContactNumberList.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Clears all four selection flags on every phone-book post, empties the recipient text
        /// through the validating setter, and drops all picks. The snapshot list is left as it is.
        /// </summary>
        public void ClearSelectedPhoneBookPosts()
        {
            foreach (PhoneBookPostObject item in PhoneBook.ThePhoneBook)
            {
                item.HomeNumberIsSelected = false;
                item.MobileNumberIsSelected = false;
                item.WorkNumberIsSelected = false;
                item.OtherNumberIsSelected = false;
            }
            SendToContact = "";
            selectedSmsContactNumberList.Clear();
        }

        /// <summary>
        /// Brings the phone-book selection flags back into line with the recorded picks, so ticks
        /// changed in the picker are undone. A flag that is set with no pick for that post ID and
        /// field is cleared, and a flag that is clear while such a pick exists is set. For example,
        /// ticking Bob's work number and then cancelling clears it, because no pick carries Bob's
        /// ID with Work.
        /// </summary>
        public void CancelSelectedPhoneBookPosts()
        {
            foreach (PhoneBookPostObject item in PhoneBook.ThePhoneBook)
            {
                if (item.HomeNumberIsSelected)
                {
                    if(ResetNumberIsSelected(item, SelectedPhoneNumber.Home))
                    {
                        item.HomeNumberIsSelected = false;
                    }
                }
                else
                {
                    if(SelectNumberIsSelected(item, SelectedPhoneNumber.Home))
                    {
                        item.HomeNumberIsSelected = true;
                    }
                }
                if (item.WorkNumberIsSelected)
                {
                    if (ResetNumberIsSelected(item, SelectedPhoneNumber.Work))
                    {
                        item.WorkNumberIsSelected = false;
                    }
                }
                else
                {
                    if (SelectNumberIsSelected(item, SelectedPhoneNumber.Work))
                    {
                        item.WorkNumberIsSelected = true;
                    }
                }
                if (item.MobileNumberIsSelected)
                {
                    if (ResetNumberIsSelected(item, SelectedPhoneNumber.Mobile))
                    {
                        item.MobileNumberIsSelected = false;
                    }
                }
                else
                {
                    if (SelectNumberIsSelected(item, SelectedPhoneNumber.Mobile))
                    {
                        item.MobileNumberIsSelected = true;
                    }
                }
                if (item.OtherNumberIsSelected)
                {
                    if (ResetNumberIsSelected(item, SelectedPhoneNumber.Other))
                    {
                        item.OtherNumberIsSelected = false;
                    }
                }
                else
                {
                    if (SelectNumberIsSelected(item, SelectedPhoneNumber.Other))
                    {
                        item.OtherNumberIsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// True when no pick has this post ID and field, which means a set flag has no backing pick
        /// and should be cleared.
        /// </summary>
        private bool ResetNumberIsSelected(PhoneBookPostObject item, SelectedPhoneNumber selectedNumber)
        {
            bool result = false;
            var isContained = selectedSmsContactNumberList.Where(post => (post.Id == item.ID && post.SelectedNumber == selectedNumber));
            if (isContained.Count() == 0)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// True when at least one pick has this post ID and field, which means a cleared flag
        /// should be set again.
        /// </summary>
        private bool SelectNumberIsSelected(PhoneBookPostObject item, SelectedPhoneNumber selectedNumber)
        {
            bool result = false;
            var isContained = selectedSmsContactNumberList.Where(post => (post.Id == item.ID && post.SelectedNumber == selectedNumber));
            if (isContained.Count() > 0)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Builds new recipient text. The first occurrence of "label;" for each snapshot label is
        /// removed from contactList, and the labels of all current picks are appended, each
        /// followed by "; ". Example: contactList "12345; Anna; ", snapshot {Anna}, picks {Anna,
        /// Bob}. Removing "Anna;" leaves "12345;  ", and the result is "12345; Anna; Bob;". Free
        /// text typed by the user survives, and labels end up in pick order.
        /// </summary>
        private string ParseContacts(string contactList)
        {
            string result = string.Empty;
            foreach (SelectedSmsContactNumber item in selectedSmsContactNumberList)
            {
                result += item.Name + "; ";
            }
            
            foreach (SelectedSmsContactNumber item in copySelectedSmsContactNumberList)
            {
                var isContained = selectedSmsContactNumberList.Where(post => (post.Name == item.Name && post.Id == item.Id && post.Number == item.Number && post.SelectedNumber == item.SelectedNumber));
                if (contactList.Contains(item.Name + ";"))
                {
                    int deleteIndex = contactList.IndexOf(item.Name + ";");
                    // Removing name plus separator leaves the following space in place. TrimStart
                    // handles only the case where the removed label was at the start.
                    contactList = contactList.Remove(deleteIndex, (item.Name.Length + 1)).TrimStart();
                }
            }
            result = contactList.Trim() + " " + result.Trim();
            return result.Trim();
        }

        /// <summary>
        /// Entries are rebuilt rather than shared, so the snapshot is not affected when the live
        /// list is cleared or its Added flags change.
        /// </summary>
        private List<SelectedSmsContactNumber> GetSelectedSmsContactNumberListCopy()
        {
            List<SelectedSmsContactNumber> newList = new List<SelectedSmsContactNumber>();

            foreach (SelectedSmsContactNumber item in selectedSmsContactNumberList)
            {
                newList.Add(new SelectedSmsContactNumber(item.Number, item.Name, item.Id, item.SelectedNumber));
            }

            return newList;
        }
        
        /// <summary>
        /// Numbers are resolved exactly once. The flag stays true during ReadyToSendSMS so that
        /// ParseNumberString reuses this result, and it is reset afterwards so later callers
        /// resolve afresh.
        /// </summary>
        public bool SendSMS()
            {
            alreadyGotSendToNumbers = false;
            string sendToNumbers = GetNumbersFromSendToContact();
            alreadyGotSendToNumbers = true;
            bool result = ReadyToSendSMS(sendToNumbers);
            alreadyGotSendToNumbers = false;
            return result;
        }

        private bool ReadyToSendSMS(string numbers)
        {
            // The time stamp also starts the five-minute window OnSMSSentEvent uses to match
            // delivery references to this message.
            NewSMS.DateTime = DateTime.Now;
            // Assigning through the property runs validation on the trimmed text.
            SendToContact = SendToContact.Trim();
            m_sendToNumbers = numbers;
            // A result that is empty or only a separator means no segment resolved to a recipient.
            // The message box is shown and nothing is sent.
            if (SendToNumbers.Equals(string.Empty) || SendToNumbers.Trim().Equals(";"))
            {
                MbmPresentation.UserMessage.Show(this.Message.ErrorMessageNoReciever, this.Message.MessageBoxMissingInformationHeader, MbmMessageBoxButton.OK, MbmMessageBoxImage.Information);
                SendToNumbers = string.Empty;
                return false;
            }

            if (!IsResendingOutbox)
            {
                UserState.CloseNewSMSDialog();
            }
            NewSMS.IsWaitingForMessageSentEvent = true;
            // Status is set before ParseNumberString, because every receiver it creates copies
            // NewSMS.SMSStatus.
            NewSMS.SMSStatus = SMSStatus.SENDING;
            ParseNumberString();
            if (!IsResendingOutbox)
            {
                UserState.ShowSMS(NewSMS);
            }

            bool allSentOK = false;

            int Error = 0;
            // Delivery report and validity period are taken from configuration at send time, so a
            // resent draft uses the current settings rather than those in force when it was saved.
            NewSMS.IsDeliveryReportRequested = Configuration.DeliveryReport;
            NewSMS.ValidityPeriod = Configuration.ValidityPeriod;

            foreach (SMSReciverObject reciv in NewSMS.Recivers.TheRecivers)
            {
                // The message content is read for each receiver and only its phoneNumber is set
                // before the device call. The number has its spaces removed first.
                SMSContent oneReciver = NewSMS.SMSContent;
                oneReciver.phoneNumber = FormatPhoneNumber(reciv.PhoneNumber);

                // The returned delivery reference is stored on the receiver. This is the key
                // OnSMSSentEvent uses to find the receiver again.
                reciv.DeliveryReference = Device.Interface.SendSMS(oneReciver, out Error);
                reciv.SMSStatus = SMSStatus.SENDING;
                // Recording the send time starts the window ResendSMSToReceiver uses to decide
                // whether to reset its retry counter.
                reciv.ResendTime = DateTime.Now;
                string logMessageText = oneReciver.text;
                // Only the copy that is logged is altered. The text handed to the device has
                // already been sent unchanged.
                if(logMessageText != null && logMessageText.Contains('%'))
                {
                    logMessageText = logMessageText.Replace('%', '*');
                    MbmFramework.Debug.Log(Severity.INFORMATION, "Replacing Percent Sign with '*' in SMS text in MbmDbg.dll call. (Can be unhandled exception in MbmDbg otherwise.)");
                }
                MbmFramework.Debug.Log(Severity.INFORMATION, "SMS sent. Receiver: {0}, Text: {1}, DeliveryReference: {2}", oneReciver.phoneNumber, logMessageText, reciv.DeliveryReference);
                //So what if Error != 0! SMS sending via Device will linger in the background
                //until timeout or until SMS actullay is sent.
            }
            // Clearing the shown SMS before setting it again makes listeners see a change even
            // when the same object was already shown.
            UserState.SMSToShow = null;
            this.FirePropertyChanged("SMSToShow");
            
                SMSObject OldSMS = NewSMS;
                UserState.SMSToShow = NewSMS;
                this.FirePropertyChanged("SMSToShow");
                // The sent message is handed over to the store and replaced by a fresh one, so
                // later edits do not touch it.
                NewSMS = ModelObjectFactory.Create<SMSObject>();
                this.FirePropertyChanged("NewSMS");

                // A draft or outbox message sent through SendDraft is already in the store. The
                // index check keeps it from being added twice.
                if (SMSList.SMSs.IndexOf(OldSMS) < 0)
                {
                    SMSList.AddSMS(OldSMS);
                }

                // The outbox filter is refreshed only while the user is looking at the SMS outbox
                // tab.
                if (UserState.SelectedTab == (int)SMSGuiTabs.SMS && UserState.SelectedMessageTab == (int)SMSMessageTabs.OutBox)
                {
                    SMSList.UpdateFilter(SMSGuiStatus.OUTBOX);
                }
            // Clears picks and recipient text, including Added flags consumed during resolution,
            // ready for the next message.
            ClearSelectedPhoneBookPosts();
            return allSentOK;
        }

        public SMSObject PrepereToSaveToDraft()
        {    
            // Status is set first, so receivers built by ParseNumberString carry the draft status.
            NewSMS.SMSStatus= SMSStatus.SAVED_DRAFT;
            m_sendToNumbers = GetNumbersFromSendToContact();
            bool sendToEmpty = false;
            if (m_sendToNumbers == string.Empty)
            {
                sendToEmpty = true;
            }
            // The numbers were just resolved, so the flag stops ParseNumberString from resolving
            // again against picks already marked Added.
            alreadyGotSendToNumbers = true;
            ParseNumberString();
            alreadyGotSendToNumbers = false;
            NewSMS.DateTime = DateTime.Now;
            SMSObject TempNewSMS = NewSMS;
            if (sendToEmpty)
            {
                // With no numbers, ParseNumberString returns before clearing receivers. Clearing
                // them here keeps a draft with emptied recipients from keeping receivers from an
                // earlier save.
                TempNewSMS.Recivers.TheRecivers.Clear();
            }
            
            // The caller takes ownership of the returned message. The component moves on to a
            // fresh one and raises NewSMS.
            NewSMS = ModelObjectFactory.Create<SMSObject>();
            return TempNewSMS;
        }

        public bool  SendDraft(SMSObject p_sms)
        {
            //Needs to switch the internal representation of SMS to send for sending purposes.
            NewSMS = p_sms;
            // Rebuilds the recipient text from the draft's receiver numbers. These go through the
            // validating setter and are later resolved as free text.
            SendToContact = p_sms.Recivers.GetReciverNumberString();
            return SendSMS();
        } 

        public bool ResendSMS(SMSObject p_sms)
        {
            // An over-long message is sent only if the user confirms with OK. Any other answer
            // aborts and returns false.
            if (p_sms.IsMessageLongerThenAllowedToSend)
            {
                MbmDialogResult result = MbmPresentation.UserMessage.Show(this.Message.MessageBoxMessageTooLongText, this.Message.MessageBoxMessageExceedsLimitHeader, 
                                                MbmMessageBoxButton.OKCancel, MbmMessageBoxImage.Alert);
                if (result != MbmDialogResult.OK)
                {
                    return false;
                }
            }

            // A fresh message carrying the same text and recipients is sent, so the original stays
            // in the store unchanged.
            NewSMS = ModelObjectFactory.Create<SMSObject>();
            SendToContact = p_sms.Recivers.GetReciverNumberString();
            NewSMS.Text = p_sms.Text;               
            return SendSMS();
        }

        /// <summary>
        /// Limits automatic resends per receiver. If more than ResetResendTimerTime seconds have
        /// passed since the last send, the counter resets to 0. A resend happens only while the
        /// counter is below NoOfResendAttemps. For example, a receiver already at the limit gets
        /// nothing when a failure arrives inside the window, but is sent again once the window has
        /// passed. Exceptions are logged and swallowed.
        /// </summary>
        public void ResendSMSToReceiver(SMSObject smsObj, SMSReciverObject reciver)
        {
            DateTime now= DateTime.Now;
            TimeSpan ts;
            int tsFromResendTimer = 0;
            try
            {
                ts = now - reciver.ResendTime;
                // The cast truncates, so whole seconds are compared against the reset time.
                tsFromResendTimer = (int)ts.TotalSeconds;
                if (tsFromResendTimer > SMSReciverObject.ResetResendTimerTime) reciver.ResendCounter = 0;
                if (reciver.ResendCounter < SMSReciverObject.NoOfResendAttemps)
                {
                    int Error = 0;
                    // Uses the stored message's content with only the phone number replaced, so
                    // the text resent is the text that was stored.
                    SMSContent oneReciver = smsObj.SMSContent;
                    oneReciver.phoneNumber = FormatPhoneNumber(reciver.PhoneNumber);
                    reciver.DeliveryReference = Device.Interface.SendSMS(oneReciver, out Error);
                    string logMessageText = oneReciver.text;
                    if(logMessageText != null && logMessageText.Contains('%'))
                    {
                        logMessageText = logMessageText.Replace('%', '*');
                        MbmFramework.Debug.Log(Severity.INFORMATION, "Replacing Percent Sign with '*' in received SMS in MbmDbg.dll call. (Can be unhandled exception in MbmDbg otherwise.)");
                    }
                    MbmFramework.Debug.Log(Severity.INFORMATION, "Resending SMS. Receiver: {0}, Text: {1}, DeliveryReference: {2}, Resend attempt: {3}", oneReciver.phoneNumber, logMessageText, 
                        reciver.DeliveryReference, reciver.ResendCounter);

                    {
                        // Time and counter are updated only after the send call returns. An
                        // exception in the call leaves them unchanged.
                        reciver.ResendTime = DateTime.Now;
                        reciver.ResendCounter++;
                    }
                }

            }
            catch (Exception ex)
            {
                MbmFramework.Debug.LogException(ex, "Could not resend SMS.", "");
            }
            //So what if Error != 0! SMS sending via Device will linger in the background
            //until timeout or until SMS actullay is sent.
        }

        private void AddContact(string contact)
        {
            // The setter validates the grown text. Text that fails validation is not notified as a
            // change.
            SendToContact += contact + "; ";
        }
        /// <summary>
        /// contactList must include semicolons and included contacts must be in phonebook.
        /// None new numbers, only those in Group box. Can not include some free writing
        /// text because of the return value, or the semicolons will confuse it.
        /// 
        /// Returns the numbers to send to, with semicolons.
        /// </summary>
        private string GetNumbersFromSendToContact()
        {
            // For each non-empty segment, an unconsumed pick whose label equals the trimmed
            // segment supplies its number and is marked Added. Otherwise a phone-book name match
            // supplies one, or the untrimmed segment is kept as is. Example: "Anna; 0701234" with
            // Anna picked as 555 gives "555; 0701234;". ParseNumberString trims the segments
            // later.
            string result = "";
            string[] contactList = new string[0];
            //Point of this method is to change the contacts in tbd SendToContact, to 
            //Numberst o send to.
            if (!sendToContact.Equals(string.Empty))
            {
                contactList = sendToContact.Split(';');
            }


            foreach (string contact in contactList)
            {
                if (contact != "")
                {
                    string formatContact = contact.Trim();
                    // Excluding consumed picks lets two identical labels resolve to two different
                    // picked numbers, in list order.
                    var item = selectedSmsContactNumberList.Where(post => (post.Name == formatContact && post.Added == false));
                    if (item.Count() == 0)
                    {
                        //Contact was not included in SendToContact via GUI selection box, then get it from free text.
                        string numberFromPhoneBook = "";
                        if (!GetNumberFromPhoneBook(formatContact, ref numberFromPhoneBook))
                        {
                            result += contact + ";";
                        }
                        else
                        {
                            result += numberFromPhoneBook + ";";
                    }
                    }
                    else
                    {
                        SelectedSmsContactNumber selectedSmsContactNumber = item.First();
                        // Added is not reset here. The pick stays consumed until the list is
                        // cleared or rebuilt.
                        selectedSmsContactNumber.Added = true;
                        result += selectedSmsContactNumber.Number + ";";
                    }
                }
            }
            return result;
        }
        
        /// <summary>
        /// Takes the first post whose name equals the given text exactly, and returns its first
        /// stated number in the order mobile, work, home, other. A matching post with no stated
        /// number does not end the search, so a later post with the same name can still supply one.
        /// On failure it returns false and leaves the number unchanged.
        /// </summary>
        private bool GetNumberFromPhoneBook(string name, ref string number)
        {
            bool result = false;
            foreach (PhoneBookPostObject post in PhoneBook.ThePhoneBook)
            {
                if (name == post.Name)
                {
                    if (post.MobileNumberStated)
                    {
                        number = post.MobileNumber;
                        result = true;
                        break;
                    }
                    else if (post.WorkNumberStated)
                    {
                        number = post.WorkNumber;
                        result = true;
                        break;
                    }
                    else if (post.HomeNumberStated)
                    {
                        number = post.HomeNumber;
                        result = true;
                        break;
                    }
                    else if (post.OtherNumberStated)
                    {
                        number = post.OtherNumber;
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        private string FormatPhoneNumber(string newPhoneNumber)
        {
            // Only spaces are removed. Other separators reach the device unchanged.
            string tmpStr = newPhoneNumber.Replace(" ", "");
            return tmpStr;
        }

        /// <summary>
        /// Sets NewSMS.TheReceivers
        /// 
        /// Takes the components sendTonumbers as input.
        /// </summary>
        private void ParseNumberString()
        {
            // Resolves numbers unless already resolved, and returns early with receivers untouched
            // when there are none. Otherwise it replaces the receivers with one per non-empty
            // trimmed entry. Each receiver is linked to its phone-book post and copies NewSMS's
            // status. Finally it empties SendToNumbers through the property.
            List<string> SMSAddresses = new List<string>();

            if (!alreadyGotSendToNumbers)
            {
                m_sendToNumbers = GetNumbersFromSendToContact();
            }

            if (SendToNumbers == null || SendToNumbers.Equals(string.Empty))
            {
                return;
            }

            NewSMS.Recivers.TheRecivers.Clear();

            string cleanedNumbers = SendToNumbers;

            foreach (string SMSAddress in cleanedNumbers.Split(';'))
            {
                string address = SMSAddress.Trim();
                if (!address.Equals(string.Empty))
                {
                    // The phone-book post found for the number is kept on the receiver, so
                    // EditDraft can later rebuild picks from it.
                    PhoneBookPostObject phonebook = PhoneBook.GetPost(address);
                    SMSReciverObject reciver = ModelObjectFactory.Create<SMSReciverObject>();
                    reciver.PhoneNumber = address;
                    reciver.PhoneBookPost = phonebook;
                    reciver.SMSStatus = NewSMS.SMSStatus;

                    NewSMS.Recivers.TheRecivers.Add(reciver);
                }
            }

            SendToNumbers = string.Empty;
        }

        /// <summary>
        /// Runs when the picker is confirmed. The previous picks are snapshotted so their labels
        /// can be replaced, and the picks are rebuilt from the phone-book selection flags. The
        /// recipient text is then rebuilt, keeping free text. SendToNumbers receives the picked
        /// numbers without the final separator.
        /// </summary>
        public void SendSMSToSelectedContacts()
        {
            copySelectedSmsContactNumberList.Clear();
            // A snapshot is taken only when there were picks and recipient text. Otherwise the
            // snapshot stays empty and ParseContacts removes nothing.
            if (copySelectedSmsContactNumberList.Count == 0 && selectedSmsContactNumberList.Count > 0 && sendToContact != "")
            {
                copySelectedSmsContactNumberList = GetSelectedSmsContactNumberListCopy();
            }
            selectedSmsContactNumberList.Clear();
            SelectedSmsContactNumber[] itemList = null;
            StringBuilder sendToNumbers = new StringBuilder();
            StringBuilder sendToContactNames = new StringBuilder();
            string temp = "";

            foreach (PhoneBookPostObject pbo in PhoneBook.ThePhoneBook)
            {
                int numberOfSelected = 0;
                if (pbo.MobileNumberIsSelected) numberOfSelected++;
                if (pbo.HomeNumberIsSelected) numberOfSelected++;
                if (pbo.WorkNumberIsSelected) numberOfSelected++;
                if (pbo.OtherNumberIsSelected) numberOfSelected++;
                
                int itemNum = 0;
                itemList = null;
                // Sized to the number of ticked fields. It is filled in the fixed order mobile,
                // home, work, other, so itemNum never exceeds the size.
                itemList = new SelectedSmsContactNumber[numberOfSelected];
                if (numberOfSelected == 1)
                {
                    sendToContactNames.Append(pbo.Name + "; ");
                }
                if (pbo.MobileNumberIsSelected)
                {
                    temp = pbo.Name + " " + Message.Mobile;
                    sendToNumbers.Append(pbo.MobileNumber + ";");
                    // A contact with several ticked numbers gets one label per number, for example
                    // "Bob" plus the mobile label and "Bob" plus the work label. A contact with
                    // one ticked number is labelled just "Bob".
                    if (numberOfSelected > 1)
                    {
                        itemList[itemNum] = new SelectedSmsContactNumber(pbo.MobileNumber, temp, pbo.ID, SelectedPhoneNumber.Mobile);
                        sendToContactNames.Append(temp + "; ");
                    }
                    else
                    {
                        itemList[itemNum] = new SelectedSmsContactNumber(pbo.MobileNumber, pbo.Name, pbo.ID, SelectedPhoneNumber.Mobile);
                    }
                    itemNum++;
                }
                if (pbo.HomeNumberIsSelected)
                {
                    temp = pbo.Name + " " + Message.Home;
                    sendToNumbers.Append(pbo.HomeNumber + ";");
                    if (numberOfSelected > 1)
                    {
                        itemList[itemNum] = new SelectedSmsContactNumber(pbo.HomeNumber, temp, pbo.ID, SelectedPhoneNumber.Home);
                        sendToContactNames.Append(temp + "; ");
                    }
                    else
                    {
                        itemList[itemNum] = new SelectedSmsContactNumber(pbo.HomeNumber, pbo.Name, pbo.ID, SelectedPhoneNumber.Home);
                    }
                    itemNum++;
                }
                if (pbo.WorkNumberIsSelected)
                {
                    temp = pbo.Name + " " + Message.Work;
                    sendToNumbers.Append(pbo.WorkNumber + ";");
                    if (numberOfSelected > 1)
                    {
                        itemList[itemNum] = new SelectedSmsContactNumber(pbo.WorkNumber, temp, pbo.ID, SelectedPhoneNumber.Work);
                        sendToContactNames.Append(temp + "; ");
                    }
                    else
                    {
                        itemList[itemNum] = new SelectedSmsContactNumber(pbo.WorkNumber, pbo.Name, pbo.ID, SelectedPhoneNumber.Work);
                    }
                    itemNum++;
                }
                if (pbo.OtherNumberIsSelected)
                {
                    temp = pbo.Name + " " + Message.Other;
                    sendToNumbers.Append(pbo.OtherNumber + ";");
                    if (numberOfSelected > 1)
                    {
                        itemList[itemNum] = new SelectedSmsContactNumber(pbo.OtherNumber, temp, pbo.ID, SelectedPhoneNumber.Other);
                        sendToContactNames.Append(temp + "; ");
                    }
                    else
                    {
                        itemList[itemNum] = new SelectedSmsContactNumber(pbo.OtherNumber, pbo.Name, pbo.ID, SelectedPhoneNumber.Other);
                    }
                    itemNum++;
                }
                // Only labels not already present are added, so the same selection confirmed twice
                // does not produce duplicate picks.
                AddItemToSelectedSmsContactNumberList(itemList);
            }
            // An empty trim array trims whitespace. A separator is added unless the text already
            // ends in ';'. Example: "0701234" becomes "0701234; ". Empty text stays empty, because
            // LastIndexOf returns -1 and Length - 1 is also -1.
            string newContactList = sendToContact.TrimEnd(new char[] { });
            if (newContactList.LastIndexOf(';') != newContactList.Length - 1)
            {
                newContactList += "; ";
            }
            SendToContact = ParseContacts(newContactList);

            if (sendToNumbers.ToString().Equals(string.Empty))
                return;

            // Drops the trailing ';' left by the last appended number.
            SendToNumbers = sendToNumbers.ToString().Substring(0, sendToNumbers.Length - 1);
            this.FirePropertyChanged("SendToNumbers");


        }

        /// <summary>
        /// Starts a new message addressed to a group. Text and picks are cleared, and picks are
        /// built from each member's Use flags with the same labelling as the picker. The recipient
        /// text is rebuilt from those picks. The phone-book flags are set to match, so the picker
        /// shows the group selection.
        /// </summary>
        public void SendSMSToGroup(ContactGroupObject cgo)
        {
            MbmFramework.Debug.Log(Severity.INFORMATION, "Send SMS to group: {0} with {1} contacts", cgo.Name, cgo.Contacts.Count);

            // ClearSmsText and ClearSelectedPhoneBookPosts both empty the recipient text. After
            // this, ParseContacts starts from an empty string.
            ClearSmsText();
            ClearSelectedPhoneBookPosts();
            copySelectedSmsContactNumberList.Clear();
            selectedSmsContactNumberList.Clear();
            SelectedSmsContactNumber[] itemList = null;
            StringBuilder sendToNumbers = new StringBuilder();
            StringBuilder sendToContactNames = new StringBuilder();
            string temp = "";

            foreach (ContactGroupPost cgp in cgo.Contacts)
            {
                int numberOfSelected = 0;
                if (cgp.UseMobileNumber) numberOfSelected++;
                if (cgp.UseHomeNumber) numberOfSelected++;
                if (cgp.UseWorkNumber) numberOfSelected++;
                if (cgp.UseOtherNumber) numberOfSelected++;
                
                int itemNum = 0;
                itemList = null;
                // A member with no Use flag set gets an empty array, and
                // AddItemToSelectedSmsContactNumberList then adds nothing for it.
                itemList = new SelectedSmsContactNumber[numberOfSelected];
                
                if (numberOfSelected == 1)
                {
                    sendToContactNames.Append(cgp.Contact.Name + "; ");
                }
                if (cgp.UseMobileNumber)
                {
                    temp = cgp.Contact.Name + " " + Message.Mobile;
                    sendToNumbers.Append(cgp.Contact.MobileNumber + ";");
                    if(numberOfSelected > 1)
                    {
                        itemList[itemNum] = new SelectedSmsContactNumber(cgp.Contact.MobileNumber, temp, cgp.Contact.ID, SelectedPhoneNumber.Mobile);
                        sendToContactNames.Append(temp + "; ");
                    }
                    else
                    {
                        itemList[itemNum] = new SelectedSmsContactNumber(cgp.Contact.MobileNumber, cgp.Contact.Name, cgp.Contact.ID, SelectedPhoneNumber.Mobile);
                    }
                    itemNum++;
                }
                if (cgp.UseHomeNumber)
                {
                    temp = cgp.Contact.Name + " " + Message.Home;
                    sendToNumbers.Append(cgp.Contact.HomeNumber + ";");
                    if (numberOfSelected > 1)
                    {
                        itemList[itemNum] = new SelectedSmsContactNumber(cgp.Contact.HomeNumber, temp, cgp.Contact.ID, SelectedPhoneNumber.Home);
                        sendToContactNames.Append(temp + "; ");
                    }
                    else
                    {
                        itemList[itemNum] = new SelectedSmsContactNumber(cgp.Contact.HomeNumber, cgp.Contact.Name, cgp.Contact.ID, SelectedPhoneNumber.Home);
                    }
                    itemNum++;
                }
                if (cgp.UseWorkNumber)
                {
                    temp = cgp.Contact.Name + " " + Message.Work;
                    sendToNumbers.Append(cgp.Contact.WorkNumber + ";");
                    if (numberOfSelected > 1)
                    {
                        itemList[itemNum] = new SelectedSmsContactNumber(cgp.Contact.WorkNumber, temp, cgp.Contact.ID, SelectedPhoneNumber.Work);
                        sendToContactNames.Append(temp + "; ");
                    }
                    else
                    {
                        itemList[itemNum] = new SelectedSmsContactNumber(cgp.Contact.WorkNumber, cgp.Contact.Name, cgp.Contact.ID, SelectedPhoneNumber.Work);
                    }
                    itemNum++;
                }
                if (cgp.UseOtherNumber)
                {
                    temp = cgp.Contact.Name + " " + Message.Other;
                    sendToNumbers.Append(cgp.Contact.OtherNumber + ";");
                    if (numberOfSelected > 1)
                    {
                        itemList[itemNum] = new SelectedSmsContactNumber(cgp.Contact.OtherNumber, temp, cgp.Contact.ID, SelectedPhoneNumber.Other);
                        sendToContactNames.Append(temp + "; ");
                    }
                    else
                    {
                        itemList[itemNum] = new SelectedSmsContactNumber(cgp.Contact.OtherNumber, cgp.Contact.Name, cgp.Contact.ID, SelectedPhoneNumber.Other);
                    }
                    itemNum++;
                }
                AddItemToSelectedSmsContactNumberList(itemList);
            }
            string newContactList = sendToContact.TrimEnd(new char[] {});
            if (newContactList.LastIndexOf(';') != newContactList.Length - 1)
            {
                newContactList += "; ";
            }
            // The snapshot is taken after the picks are built, so any of these labels already in
            // the text are removed before being appended once.
            copySelectedSmsContactNumberList = GetSelectedSmsContactNumberListCopy();
            SendToContact = ParseContacts(newContactList);

            if (sendToNumbers.ToString().Equals(string.Empty))
                return;

            SendToNumbers = sendToNumbers.ToString().Substring(0, sendToNumbers.Length - 1);
            FirePropertyChanged("SendToNumbers");
            // All phone-book flags were cleared above, so this pass only sets the flags that
            // correspond to the group's picks.
            CancelSelectedPhoneBookPosts();
            UserState.SelectedTab = 1;
        }

        /// <summary>
        /// Starts a new message to one contact using the first non-empty number in the order
        /// mobile, work, home, other. When all four are empty, the text and picks stay cleared and
        /// nothing is addressed.
        /// </summary>
        public void SendSMSToContact(PhoneBookPostObject pbo)
        {

            ClearSmsText();
            ClearSelectedPhoneBookPosts();
            selectedSmsContactNumberList.Clear();
            copySelectedSmsContactNumberList.Clear();
            bool numberSelected = false;
            StringBuilder sendToNumbers = new StringBuilder();

            if (!pbo.MobileNumber.Equals(string.Empty))
            {
                MbmFramework.Debug.Log(Severity.INFORMATION, "Send SMS to contact: {0} using mobile num {1}", pbo.Name, pbo.MobileNumber);
                sendToNumbers.Append(pbo.MobileNumber + ";");
                // Records the pick, ticks the matching field and writes the contact name into the
                // recipient text.
                AddItemToSelectedSmsContactNumberList(pbo.MobileNumber, pbo);
                numberSelected = true;
            }
            else if (!pbo.WorkNumber.Equals(string.Empty))
            {
                MbmFramework.Debug.Log(Severity.INFORMATION, "Send SMS to contact: {0} using work num {1}", pbo.Name, pbo.WorkNumber);
                sendToNumbers.Append(pbo.WorkNumber + ";");
                AddItemToSelectedSmsContactNumberList(pbo.WorkNumber, pbo);
                numberSelected = true;
            }
            else if (!pbo.HomeNumber.Equals(string.Empty))
            {
                MbmFramework.Debug.Log(Severity.INFORMATION, "Send SMS to contact: {0} using home num {1}", pbo.Name, pbo.HomeNumber);
                sendToNumbers.Append(pbo.HomeNumber + ";");
                AddItemToSelectedSmsContactNumberList(pbo.HomeNumber, pbo);
                numberSelected = true;
            }
            else if (!pbo.OtherNumber.Equals(string.Empty))
            {
                MbmFramework.Debug.Log(Severity.INFORMATION, "Send SMS to contact: {0} using other num {1}", pbo.Name, pbo.OtherNumber);
                sendToNumbers.Append(pbo.OtherNumber + ";");
                AddItemToSelectedSmsContactNumberList(pbo.OtherNumber, pbo);
                numberSelected = true;
            }

            if (numberSelected)
            {
                string newContactList = sendToContact.TrimEnd(new char[] { });
                if (newContactList.LastIndexOf(';') != newContactList.Length - 1)
                {
                    newContactList += "; ";
                }
                // The text already holds "Name; " from AddContact, and the snapshot holds the same
                // pick. Example: "Anna; " loses "Anna;" and gets the label back, giving "Anna;"
                // once.
                copySelectedSmsContactNumberList = GetSelectedSmsContactNumberListCopy();
                SendToContact = ParseContacts(newContactList);

                if (sendToNumbers.ToString().Equals(string.Empty))
                    return;

                SendToNumbers = sendToNumbers.ToString().Substring(0, sendToNumbers.Length - 1);
                this.FirePropertyChanged("SendToNumbers");

                UserState.SelectedTab = 1;
            }
        }

        public void AutoRetrySendOutbox()
        {
            // Checks the configuration object's own instance rather than the factory-provided
            // configuration component.
            if (SMSConfigObject.Instance.AutoRetrySending)
            {
                SMSObject smstemp = NewSMS;
                string sendTonumbersTemp = SendToNumbers;
                string sendToContactTemp = sendToContact;
                // Saves the message being written, its numbers, its text and its picks, because
                // each SendDraft replaces or clears all of them. The pick list is copied so the
                // clearing done by sends does not empty the saved one.
                List<SelectedSmsContactNumber> selectedListTemp = new List<SelectedSmsContactNumber>(selectedSmsContactNumberList);

                IsResendingOutbox = true;
                // Notifies every phone-book post so bindings that depend on the resend state
                // re-read it.
                updateIsResending();
                foreach (SMSObject p_sms in SMSList.GetFilteredList(SMSGuiStatus.OUTBOX))
                {
                    // Messages still waiting for an SMS_SENT result are skipped, so a pending send
                    // is not started a second time.
                    if (!p_sms.IsWaitingForMessageSentEvent)
                    {
                        SendDraft(p_sms);
                    }
                }

                IsResendingOutbox = false;
                updateIsResending();

                NewSMS = smstemp;
                SendToNumbers = sendTonumbersTemp;
                selectedSmsContactNumberList = selectedListTemp;
                // Written to the field to skip validation of the restored text. The change is then
                // raised by hand.
                sendToContact = sendToContactTemp;
                FirePropertyChanged("SendToContact");
                this.FirePropertyChanged("NewSMS");
            }
        }
        

        /// <summary>
        /// The draft taken from PrepereToSaveToDraft is owned here. If it was held on the SIM, the
        /// user is told and the SIM copy is deleted. A delete result of 0 clears the SIM flag and
        /// index. The draft is stored, the view switches to drafts, and the dialog closes. The
        /// method always returns true.
        /// </summary>
        public bool SaveSMSToDrafts()
        {

            SMSObject newMessage = PrepereToSaveToDraft();
            int err = 0;

            if (newMessage.IsSMSSavedOnSIM)
            {
                MbmPresentation.UserMessage.Show(Message.MessageBoxSavedLocallyText, Message.MessageBoxSavedLocallyHeading
                            , MbmMessageBoxButton.OK, MbmMessageBoxImage.None);
                Device.Interface.DeleteSMS(newMessage.SIMIndex, ref err);
                if (0 == err) newMessage.IsSMSSavedOnSIM = false;
                // Saving the draft locally, removing it from SIM. Uses tmp new sms holding message.
                if (!newMessage.IsSMSSavedOnSIM) newMessage.SIMIndex = 0;
            }

            SMSList.AddSMS(newMessage);
            // Adding and then updating stores the new entry and refreshes it, whether or not the
            // store already held the message.
            SMSList.UpdateSms(newMessage);
            UserState.SelectedTab = (int)SMSGuiTabs.SMS;
            UserState.SelectedMessageTab = (int)SMSMessageTabs.SaveDraft;
            
            SMSList.UpdateFilter(SMSGuiStatus.SAVEDDRAFT);
            UserState.CloseNewSMSDialog();

            return true;
        }

        public void EditDraft(SMSObject smsToEdit)
        {
            ClearSelectedPhoneBookPosts();
            string draftMessage = smsToEdit.Text;

            // The draft's text is replaced by the version adapted for maximum concatenation before
            // the draft is edited.
            SMSObject MessageOptimalToConcatenate = EditMessage.SmsContentAdaptedToMaxConcat(smsToEdit);
            smsToEdit.Text = MessageOptimalToConcatenate.SMSContent.text;

            // The draft object itself becomes the message being edited, so changes are made to the
            // stored draft.
            NewSMS = smsToEdit;
            foreach (SMSReciverObject item in smsToEdit.Recivers.TheRecivers)
            {
                PhoneBookPostObject pbo = item.PhoneBookPost;
                string number = item.PhoneNumber;
                // Each receiver is picked again through its stored phone-book post. Receivers
                // without a post contribute only their number as free text.
                AddItemToSelectedSmsContactNumberList(number, pbo);
            }
            UserState.ShowNewSMSDialog();
            UserState.SelectedTab = 1;
            UserState.CloseSMS();
        }

        public void EditForwardMessage(SMSObject smsToForward)
        {
            ClearSmsText();
            ClearSelectedPhoneBookPosts();
            SendToNumbers = string.Empty;
            // The adapted copy becomes the new message, and the recipient text stays empty because
            // it was cleared above.
            SMSObject forwardedContentFromMessage = EditMessage.SmsContentAdaptedToMaxConcat(smsToForward);
            SMSObject tmpNew = new SMSObject();
            NewSMS = forwardedContentFromMessage;
            UserState.ShowNewSMSDialog();
            UserState.SelectedTab = 1;
            UserState.CloseSMS();
        }

        public void ClearSmsText()
        {
            // Clears text, character count and recipient text on the current message. Picks are
            // cleared by separate calls.
            NewSMS.Text = string.Empty;
            SendToContact = string.Empty;
            NewSMS.TotalCharsInMessage = 0;
        }

        private void updateIsResending()
        {
            foreach (PhoneBookPostObject item in PhoneBook.ThePhoneBook)
            {
                item.RaisePropertyChanged("IsResendingOutbox");
            }
        }

        /// <summary>
        /// Device callback for send results, run under a static lock. It finds the stored SMS with
        /// a receiver for the delivery reference. An error code of 0 marks that receiver SENT, and
        /// the error code and message reference are recorded either way. The overall status is
        /// recalculated, reply tracking and views are updated, and a failed send is retried while
        /// the radio is on.
        /// </summary>
        private void OnSMSSentEvent(object sender, SMSSentEventArgs e)
        {
            lock (onSMSSentEventLock)
            {
                // Only messages stamped within the last five minutes are considered. If several
                // qualify, the first in store order is used.
                var item = SMSList.SMSs.Where(sms=>sms.Recivers.GetReciver(e.DeliveryReference) != null && DateTime.Now - sms.DateTime < TimeSpan.FromMinutes(5));
                if (item.Count() == 0)
                {
                    MbmFramework.Debug.Log(Severity.ERROR, "Couldnt find the corresponding SMS");
                    return;
                }
                SMSObject foundSMS = item.First();
                SMSReciverObject resever = foundSMS.Recivers.GetReciver(e.DeliveryReference);
                if (e.ErrorCode == 0)
                    resever.SMSStatus = SMSStatus.SENT;
                resever.SendErrorCode = e.ErrorCode.ToString();
                resever.MessageReference = e.MessageReference;

                // The waiting flag is cleared only when UpdateStatus reports all receivers sent. A
                // failed receiver keeps the message waiting, so outbox retry skips it.
                bool allSentOK = foundSMS.UpdateStatus();

                if (allSentOK)
                    foundSMS.IsWaitingForMessageSentEvent = false;

                // Marks the replied-to message when this one was sent and its number string
                // contains the original's number string.
                if (foundSMS.SMSStatus == SMSStatus.SENT && foundSMS.ReplyReference != null &&
                        foundSMS.Recivers.GetReciverNumberString().Contains(foundSMS.ReplyReference.Recivers.GetReciverNumberString()))
                {
                    foundSMS.ReplyReference.HasReplied = true;
                }
                // The shown SMS is refreshed only when it is the message that changed.
                if (foundSMS == UserState.SMSToShow)
                    FirePropertyChanged("SMSToShow");

                if (UserState.SelectedTab == (int)SMSGuiTabs.SMS && UserState.SelectedMessageTab == (int)SMSMessageTabs.OutBox)
                {
                    SMSList.UpdateLists((SMSGuiTabs)UserState.SelectedTab, (SMSMessageTabs)UserState.SelectedMessageTab);

                }

                string logMessageText = foundSMS.Text;
                if(logMessageText != null && logMessageText.Contains('%'))
                {
                    logMessageText = logMessageText.Replace('%', '*');
                    MbmFramework.Debug.Log(Severity.INFORMATION, "Replacing Percent Sign with '*' in received SMS in MbmDbg.dll call. (Can be unhandled exception in MbmDbg otherwise.)");
                }
                MbmFramework.Debug.Log(Severity.INFORMATION, "OnSMSSentEvent. Receiver: {0}, Text: {1}, DeliveryReference: {2}, Error code: {3}", resever.PhoneNumber, logMessageText, 
                    resever.DeliveryReference, e.ErrorCode);
                SMSList.UpdateSms(foundSMS);

                // ResendSMSToReceiver applies its own retry limit, so repeated failures do not
                // resend without end.
                if (0 != e.ErrorCode)
                    if (Device.IsRadioOn)
                    {
                        ResendSMSToReceiver(foundSMS, resever); // Only for sending protocol specific errors.
                    }
            }
        }

        public void CommandAddContactsFromPhoneBookToSmsClear()
        {
            // Unticks every phone-book number, empties the recipient text and drops all picks.
            ClearSelectedPhoneBookPosts();
        }

        public void CommandAddContactsFromPhoneBookToSmsCancel()
        {
            // Restores the phone-book ticks to match the existing picks before hiding the picker,
            // discarding changes made in it.
            CancelSelectedPhoneBookPosts();
            this.UserState.ShowAddNbrFromPhoneBook = false;
        }

        public void CommadAddContactsFromPhoneBookToSmsOk()
        {
            // Builds picks and recipient text from the ticks before the picker is hidden.
            SendSMSToSelectedContacts();
            this.UserState.ShowAddNbrFromPhoneBook = false;
        }

        public void CommandClearNewSms()
        {
            // Empties the message text and recipients, then drops all picks and phone-book ticks.
            ClearSmsText();
            ClearSelectedPhoneBookPosts();
        }

        public void CommandSaveNewSmsAsDraft()
        {
            // Saving consumes the picks during number resolution. Clearing them afterwards leaves
            // the next message with none.
            SaveSMSToDrafts();
            ClearSelectedPhoneBookPosts();
        }

        public void CommandSendSms()
        {
            // The boolean result of SendSMS is not used by the command path.
            SendSMS();
        }

        public void CommandOpenPhoneBookToPickContacts()
        {
            // The picker opens only when the phone book has entries. Otherwise an empty-contacts
            // message is shown.
            if (PhoneBook.PhoneBookLength > 0)
            {
                this.UserState.ShowAddNbrFromPhoneBook = true;
            }
            else
            {
                MbmPresentation.UserMessage.Show(Message.EmptyContactListMessage, Message.EmptyContactList,
                         MbmMessageBoxButton.OK, MbmMessageBoxImage.None);
            }
        }
    }
}
