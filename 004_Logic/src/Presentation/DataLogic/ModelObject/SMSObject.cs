/*
 * Represents one SMS as a bindable model object. Most properties read and write fields of the
 * SMSContent held in m_smsContent and raise change notifications, while others build display text
 * from it, such as character counters, previews, dates and status labels. A GUI folder status is
 * kept beside the message status, and setting SMSStatus moves it along unless the message is in
 * the trash. An instance is filled either from a stored XML element or from an SMSContent, and is
 * written back with ToXmlElement or UpdateXmlElement under the same element names. Named commands
 * arriving through HandleCommandExecute go to the messaging components, and UpdateStatus folds the
 * states of all receivers into this message's status.
 */
using System;
using System.Runtime.CompilerServices;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Messaging;
using Calvalin.Mbm.Messaging.Style;
using Calvalin.Mbm.Model;
using Calvalin.MBM;
using Calvalin.Mbm.MbmSystem;
using System.Xml.Linq;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.ModelComponent;
using Calvalin.Mbm.Messaging.UserControls;
using System.ComponentModel;
using System.Threading;

namespace Calvalin.Mbm.ModelObject
{
    public class SMSObject : ModelObjectBase
    {
        #region Operations
        private SmsCodingHelper smsCodingHelper = MbmFramework.Messaging.Coding;
        #endregion

        #region Fields
        /// <summary>
        /// Backs the SmsMessageTextBoxUpdate event. The constructor attaches a handler that
        /// forwards each text to NewSMSControl.SetMessageText.
        /// </summary>
        private SmsMessageTextBoxUpdateDelegate m_smsMessageTextBoxUpdate;
        private SMSContent m_smsContent;
        /// <summary>
        /// Number of messages the current text is split into. It is compared with
        /// SMSConfigObject.NbrOfMessagesAllowed to decide whether the text is too long to send.
        /// </summary>
        private int m_nbrOfMessages;
        /// <summary>
        /// Characters written and characters allowed in the current message, plus a running total
        /// of earlier parts. NbrOfLettersLeftInSMSString combines all three.
        /// </summary>
        private int m_charsWrittenInMessage;
        private int m_charsAllowedInMessage;
        private int m_totalCharsInMessage;
        /// <summary>
        /// Default for NbrOfAllowedChars until a caller assigns another value.
        /// </summary>
        private int m_nbrOfAllowedChars = 1530;
        private ICustomization m_customization;
        private bool mIsProcessing;
        private bool m_isAcknowledged = false;
        private bool m_IsWaitingForMessageSentEvent;
        /// <summary>
        /// GUI folder shown for the message, kept apart from m_smsContent.smsStatus so that a
        /// message in Trash keeps that folder when its message status changes.
        /// </summary>
        private SMSGuiStatus m_status;
        /// <summary>
        /// Set once initVCard has run. The vCard fields below are only meaningful after that.
        /// </summary>
        private bool m_hasCheckedForVCard;
        private bool m_isVCard;
        private bool m_isValidVCard;
        private PhoneBookPostObject m_vCardContact;
        private bool m_isVCardSavedToPhoneBook;
        #endregion

        #region Properties
        /// <summary>
        /// This and the other component properties ask ModelComponentFactory on every access
        /// instead of caching the instance.
        /// </summary>
        public IDeviceComponent Device
        {
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }

        public ISendMessageComponent SendMessage
        {
            get { return ModelComponentFactory.GetInstance<ISendMessageComponent>(); }
        }

        public IMessagingUserState UserState
        {
            get { return ModelComponentFactory.GetInstance<IMessagingUserState>(); }
        }

        public IEditMessageComponent EditMessage
        {
            get { return ModelComponentFactory.GetInstance<IEditMessageComponent>(); }
        }

        public event SmsMessageTextBoxUpdateDelegate SmsMessageTextBoxUpdate
        {
            // Synchronized makes add and remove lock on this instance, so concurrent subscribers
            // do not lose each other's handlers while the delegate is being combined or removed.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_smsMessageTextBoxUpdate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_smsMessageTextBoxUpdate -= value;
            }
        }
        public SmsMessage Message
        {
            // Localized strings used to build the display texts below; its LanguageChanged event
            // drives OnLanguageChanged.
            get { return MbmPresentation.MbmMessage.MessagingMessage; }
        }

        public MessagingStyle Style
        {
            get { return MbmPresentation.MbmStyle.MessagingStyle; }
        }

        public int ID
        {
            get;
            set;
        }

        public int NbrOfMessagesInSMS
        {
            get
            {
                return m_nbrOfMessages;
            }
            set
            {
                m_nbrOfMessages = value;
                // NbrOfSMSString and IsMessageLongerThenAllowedToSend are both derived from
                // m_nbrOfMessages, so both are notified. GetName takes the property name from the
                // lambda, so the name stays correct if the property is renamed.
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => NbrOfSMSString));
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => IsMessageLongerThenAllowedToSend));
            }
        }

        public string NbrOfSMSString
        {
            get
            {
                // For example, 2 messages with a limit of 4 gives "2 <Of> 4 <SMS>", where the
                // words come from the current language.
                return m_nbrOfMessages + " " + Message.Of + " " + SMSConfigObject.NbrOfMessagesAllowed + " " + Message.SMS;
            }
        }

        public string NbrOfLettersLeftInSMSString
        {
            get
            {
                // The counter is shown only when 10 or fewer characters remain. For example, with
                // total 0, allowed 160 and written 152, the remainder is 8 and the result is "152
                // <Of> 160 <Letters>". With written 100 the remainder is 60 and the result is an
                // empty string.
                if (this.m_charsAllowedInMessage - this.m_charsWrittenInMessage <= 10)
                    return this.TotalCharsInMessage + this.m_charsWrittenInMessage + " " + Message.Of + " " + (this.TotalCharsInMessage + this.m_charsAllowedInMessage) + " " + this.Message.Letters;
                else
                    return "";
            }
        }

        public int NbrOfLettersLeftInSMS
        {
            get
            {
                // Returns the number of characters written so far in the current message. Setting
                // it refreshes the counter string.
                return m_charsWrittenInMessage;
            }
            set
            {
                m_charsWrittenInMessage = value;
                FirePropertyChanged("NbrOfLettersLeftInSMSString");
            }
        }

        public int NbrOfLettersInSMS
        {
            get
            {
                // Returns the number of characters allowed in the current message, the other input
                // of NbrOfLettersLeftInSMSString.
                return m_charsAllowedInMessage;
            }
            set
            {
                m_charsAllowedInMessage = value;
                FirePropertyChanged("NbrOfLettersLeftInSMSString");
            }
        }

        public int TotalCharsInMessage
        {
            get
            {
                return m_totalCharsInMessage;
            }
            set
            {
                // No notification is raised here. A new total shows up in
                // NbrOfLettersLeftInSMSString only once another counter or the language changes.
                m_totalCharsInMessage = value;
            }
        }

        public ICustomization Customization
        {
            get
            {
                // Resolved once and then cached: the modem process gets the modem customization
                // and any other process gets the messaging one.
                if (m_customization == null)
                {
                    MbmProcesses currentProcess = MbmFramework.Process.CurrentProcess;
                    if (currentProcess == MbmProcesses.Modem)
                    {
                        m_customization = MbmPresentation.Customization.Modem;
                    }
                    else
                    {
                        m_customization = MbmPresentation.Customization.Messaging;
                    }
                }
                return m_customization;
            }
        }

        public bool IsMessageLongerThenAllowedToSend
        {
            get
            {
                // Strictly greater: 5 messages with a limit of 4 returns true, while 4 of 4
                // returns false.
                return m_nbrOfMessages > SMSConfigObject.NbrOfMessagesAllowed;
            }
        }

        public string Text
        {
            get
            {
                return m_smsContent.text;
            }
            set
            {
                // A null value is ignored and an unchanged value raises no notification. Otherwise
                // the value goes through EditMessage.SmsContentAdaptedToMaxConcat, and that call's
                // result, not the raw value, becomes the stored text.
                if (value != null)
                {
                    if (value != m_smsContent.text)
                    {
                        m_smsContent.text = EditMessage.SmsContentAdaptedToMaxConcat(this, value);
                        FirePropertyChanged("Text");
                    }
                }
            }
        }

        public bool IsProcessing
        {
            get
            {
                return mIsProcessing;
            }
            set
            {
                mIsProcessing = value;
                FirePropertyChanged("IsProcessing");
            }
        }

        public bool IsSimAvailable
        {
            // True only while the SIM lock state is Unlocked. Device_PropertyChanged raises the
            // matching notification.
            get { return Device.SimLockState == LockType.Unlocked; }
        }

        public bool IsWinSevenApi
        {
            get { return MbmFramework.Registry.IsWinSevenApi; }
        }

        public bool IsEditing
        {
            get { return (false); }
        }

        public String SaveToSIMText
        {
            get
            {
                // The button label flips between save and delete according to the SIM flag. The
                // IsSMSSavedOnSIM setter notifies this property and the tooltip property.
                if (!IsSMSSavedOnSIM)
                    return Message.SaveToSIM;
                else
                    return Message.DeleteFromSIM;
            }
        }

        public String SaveToSIMTooltipText
        {
            get
            {
                if (!IsSMSSavedOnSIM)
                    return Message.ToolTipSMSSaveOnSimButton;
                else
                    return Message.ToolTipSMSDeleteFromSimButton;
            }
        }

        public String TextPreview
        {
            get
            {
                // Text longer than 70 characters is cut to 67 plus "...", so the preview is at
                // most 70 characters long. A 100-character text becomes 67 characters plus the
                // ellipsis, and a text of exactly 70 is returned unchanged.
                return Text.Length > 70 ? Text.Substring(0, 67) + "..." : Text;
            }
        }

        public String ReciverPrefix
        {
            get
            {
                // Received messages (INBOX or Old) are labelled with the "From" word, and every
                // other status with the "To" word.
                if (SMSStatus == SMSStatus.INBOX || SMSStatus == SMSStatus.Old)
                    return Message.From + " ";
                else
                    return Message.To + " ";
            }
        }

        public int NbrOfAllowedChars
        {
            get
            {
                return m_nbrOfAllowedChars;
            }
            set
            {
                m_nbrOfAllowedChars = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => NbrOfAllowedChars));
            }
        }

        public SMSRecivers Recivers
        {
            get;
            set;
        }

        public SMSContent SMSContent
        {
            get
            {
                // When no phone number is stored, the first receiver's number is written into the
                // content before it is returned. If there are no receivers, the number stays
                // empty.
                if (m_smsContent.phoneNumber == null || m_smsContent.phoneNumber.Equals(string.Empty))
                {
                    if (Recivers.TheRecivers.Count > 0)
                    {
                        m_smsContent.phoneNumber = Recivers.GetFirst().PhoneNumber;
                    }
                }
                return m_smsContent;
            }

            set
            {
                m_smsContent = value;
            }
        }

        public bool IsSMSSavedOnSIM
        {
            get
            {
                return m_smsContent.isOnSIM;
            }
            set
            {
                // Notifications are raised only on a real change, including the two label
                // properties that depend on the flag.
                if (value != m_smsContent.isOnSIM)
                {
                    m_smsContent.isOnSIM = value;
                    FirePropertyChanged("IsSMSSavedOnSIM");
                    FirePropertyChanged("SaveToSIMText");
                    FirePropertyChanged("SaveToSIMTooltipText");
                }
            }
        }

        public int SIMIndex
        {
            get
            {
                return m_smsContent.index;
            }
            set
            {
                m_smsContent.index = value;
                FirePropertyChanged("SIMIndex");
            }
        }

        public bool IsDeliveryReportRequested
        {
            get
            {
                return m_smsContent.deliveryReport;
            }
            set
            {
                m_smsContent.deliveryReport = value;
                FirePropertyChanged("DeliveryReport");
            }
        }

        public SMSValidityPeriod ValidityPeriod
        {
            get
            {
                return m_smsContent.validityPeriod;
            }
            set
            {
                m_smsContent.validityPeriod = value;
                FirePropertyChanged("ValidityPeriod");
            }
        }

        public SMSStatus SMSStatus
        {
            get
            {
                return m_smsContent.smsStatus;
            }
            set
            {
                m_smsContent.smsStatus = value;
                FirePropertyChanged("SMSStatus");
                // A message already in Trash keeps that GUI status. Otherwise the new message
                // status picks the folder.
                if (Status != SMSGuiStatus.Trash)
                {
                    switch (m_smsContent.smsStatus)
                    {
                        case SMSStatus.INBOX:
                            {
                                Status = SMSGuiStatus.Inbox;
                                break;
                            }
                        // Old messages share the Inbox folder with new incoming ones. Status
                        // values without a case leave the folder unchanged.
                        case SMSStatus.Old:
                            {
                                Status = SMSGuiStatus.Inbox;
                                break;
                            }
                        case SMSStatus.Sent:
                            {
                                Status = SMSGuiStatus.Sent;
                                break;
                            }
                        case SMSStatus.Outbox:
                            {
                                Status = SMSGuiStatus.Outbox;
                                break;
                            }
                        case SMSStatus.Draft:
                            {
                                Status = SMSGuiStatus.Draft;
                                break;
                            }
                    }
                }
            }
        }

        public bool IsAcknowledged
        {
            get
            {
                return m_isAcknowledged;
            }
            set
            {
                // Only a change from false to true reports the acknowledgement to the SMS list.
                // Setting the flag back to false just updates the field.
                if (value != m_isAcknowledged)
                {
                    m_isAcknowledged = value;
                    if (m_isAcknowledged)
                    {
                        MessagingModel.Instance.SMSList.AcknowledgeSMS(this);
                    }
                }
            }
        }

        public SMSClass SMSClass
        {
            get
            {
                return m_smsContent.smsClass;
            }
            set
            {
                m_smsContent.smsClass = value;
                FirePropertyChanged("SMSClass");
            }
        }

        public SMSAttachment SMSAttachment
        {
            get
            {
                return m_smsContent.smsAttachment;
            }
            set
            {
                m_smsContent.smsAttachment = value;
                FirePropertyChanged("SMSAttachment");
            }
        }

        public DateTime DateTime
        {
            get
            {
                return m_smsContent.dateTime;
            }
            set
            {
                m_smsContent.dateTime = value;
                FirePropertyChanged("DateTime");
                FirePropertyChanged("DateStringShort");
                FirePropertyChanged("DateStringLong");
            }
        }

        public String DateStringShort
        {
            get
            {
                // A message from today shows only its time, and an older one only its date.
                DateTime now = DateTime.Now;
                if (now.Date == this.DateTime.Date)
                    return DateTime.ToShortTimeString();
                else
                    return DateTime.ToShortDateString();
            }
        }

        public String DateStringLong
        {
            get
            {
                // Combines the short date with the long time, for example date followed by hours,
                // minutes and seconds.
                return DateTime.ToShortDateString() + " " + this.DateTime.ToLongTimeString();
            }
        }

        public bool IsReplyRequested
        {
            get
            {
                return m_smsContent.replyRequest;
            }
            set
            {
                m_smsContent.replyRequest = value;
                FirePropertyChanged("IsReplyRequested");
            }
        }

        public bool HasReplied
        {
            get;
            set;
        }

        public bool IsWaitingForMessageSentEvent
        {
            get
            {
                return m_IsWaitingForMessageSentEvent;
            }
            set
            {
                m_IsWaitingForMessageSentEvent = value;
                // Every assignment of true starts its own background wait. That wait clears the
                // flag after at most 30 seconds, unless something clears it earlier.
                if (m_IsWaitingForMessageSentEvent)
                {
                    StartIsWaitingSentEventTimer();
                }
                FirePropertyChanged("IsWaitingForMessageSentEvent");
            }
        }

        public SMSObject ReplyReference
        {
            get;
            set;
        }

        public SMSGuiStatus Status
        {
            get
            {
                return m_status;
            }
            set
            {
                // Assigning the same status again raises no notification.
                if (m_status != value)
                {
                    m_status = value;
                    FirePropertyChanged("Status");
                }
            }
        }

        public String SMSStatusText
        {
            get
            {
                // Each GUI folder maps to its localized menu name. Any other value yields an empty
                // string.
                String statusString = String.Empty;
                if (Status == SMSGuiStatus.Inbox)
                    statusString = Message.MainMenuInbox;
                else if (Status == SMSGuiStatus.Draft)
                    statusString = Message.MainMenuDraft;
                else if (Status == SMSGuiStatus.Outbox)
                    statusString = Message.MainMenuOutbox;
                else if (Status == SMSGuiStatus.Sent)
                    statusString = Message.MainMenuSent;
                else if (Status == SMSGuiStatus.Trash)
                    statusString = Message.Trash;

                return statusString;
            }

        }

        public bool IsVCard
        {
            get
            {
                // The vCard check runs lazily on first access from either property.
                if (!m_hasCheckedForVCard)
                    initVCard();

                return m_isVCard;
            }
        }

        public PhoneBookPostObject VCardContact
        {
            get
            {
                if (!m_hasCheckedForVCard)
                    initVCard();
                return m_vCardContact;
            }
        }

        private void initVCard()
        {
            // Detection and parsing both work on the current Text.
            m_isVCard = MbmFramework.Messaging.VCard.IsVCard(Text);
            if (m_isVCard)
            {
                // ParseVCard reports validity through m_isValidVCard. The name and the four phone
                // numbers are copied into a new phone book object created by the factory.
                var vCard = MbmFramework.Messaging.VCard.ParseVCard(Text, ref m_isValidVCard);
                m_vCardContact = ModelObjectFactory.Create<PhoneBookPostObject>();
                m_vCardContact.Name = vCard.Name;
                m_vCardContact.MobileNumber = vCard.MobileNumber;
                m_vCardContact.HomeNumber = vCard.HomeNumber;
                m_vCardContact.WorkNumber = vCard.WorkNumber;
                m_vCardContact.OtherNumber = vCard.OtherNumber;
            }
            // The flag is set even when the text is not a vCard, so the check runs only once. It
            // is not repeated when Text changes later.
            m_hasCheckedForVCard = true;
        }

        public bool IsVCardSavedToPhoneBook
        {
            get
            {
                return m_isVCardSavedToPhoneBook;
            }
            set
            {
                if (m_isVCardSavedToPhoneBook != value)
                {
                    m_isVCardSavedToPhoneBook = value;
                    FirePropertyChanged("IsVCardSavedToPhoneBook");
                }
            }
        }

        #endregion

        public SMSObject()
        {
            // The content must exist before anything else, because most properties read and write
            // its fields.
            m_smsContent = new SMSContent();
            m_smsContent.text = "";
            this.ID = -1;
            this.m_nbrOfMessages = 0;
            // The first message's character limit comes from the edit component, so a new instance
            // starts with 0 of that many characters written.
            this.m_charsAllowedInMessage = this.EditMessage.NbrOfCharsInFirstMessage();
            this.TotalCharsInMessage = 0;
            this.m_charsWrittenInMessage = 0;
            // The instance subscribes to language changes, maximum-concatenation changes and
            // device changes, so that derived strings and SIM availability stay current.
            this.Message.LanguageChanged += OnLanguageChanged;
            this.Recivers = ModelObjectFactory.Create<SMSRecivers>();
            SMSConfigObject.Instance.SmsMaxConcatUpdate += OnSmsMaxConcatChanged;
            this.Device.PropertyChanged += Device_PropertyChanged;

            // Setup static method to handle SMS Message TextBox updates.
            SmsMessageTextBoxUpdate += text => NewSMSControl.SetMessageText(text);
        }

        #region Methods

        void Device_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only SIM lock changes matter here, because they decide IsSimAvailable.
            if (e.PropertyName.Equals("SimLockState"))
            {
                FirePropertyChanged("IsSimAvailable");
            }
        }

        public void Init(XElement sms)
        {
            // Fields are read one after another. A missing required element or a bad value throws
            // and is logged, and the properties set before the failure keep their values.
            try
            {
                ID = Int32.Parse(sms.Element("ID").Value);
                this.SIMIndex = Int32.Parse(sms.Element("SIMIndex").Value);
                // DateTime is stored as ticks, the same form ToXmlElement and UpdateXmlElement
                // write.
                this.DateTime = new DateTime(Int64.Parse(sms.Element("DateTime").Value));
                this.IsDeliveryReportRequested = Boolean.Parse(sms.Element("IsDeliveryReportRequested").Value);
                this.IsSMSSavedOnSIM = Boolean.Parse(sms.Element("IsSMSSavedOnSIM").Value);
                this.IsReplyRequested = Boolean.Parse(sms.Element("IsReplyRequested").Value);
                this.HasReplied = Boolean.Parse(sms.Element("HasReplied").Value);
                this.ValidityPeriod = (SMSValidityPeriod)Int32.Parse(sms.Element("ValidityPeriod").Value);
                this.SMSClass = (SMSClass)Int32.Parse(sms.Element("SMSClass").Value);
                this.SMSAttachment = (SMSAttachment)Int32.Parse(sms.Element("SMSAttachment").Value);
                // SMSStatus is set before Status. Its setter already picks a folder, which the
                // stored Status element may then override.
                this.SMSStatus = (SMSStatus)Int32.Parse(sms.Element("SMSStatus").Value);
                // Text goes through its setter, so it is adapted to the maximum concatenation
                // setting and is skipped when empty.
                this.Text = sms.Element("Text").Value;
                // A fresh receiver collection replaces the one made in the constructor before the
                // stored receivers are loaded into it.
                this.Recivers = ModelObjectFactory.Create<SMSRecivers>();
                Recivers.Init(sms.Element("Recivers"));

                // IsVCardSavedToPhoneBook, Status and IsAcknowledged are optional elements. When
                // one is missing, a default is used or the folder is derived from the message
                // status.
                IsVCardSavedToPhoneBook = sms.Element("IsVCardSavedToPhoneBook") != null ? Boolean.Parse(sms.Element("IsVCardSavedToPhoneBook").Value) : false;

                if (sms.Element("Status") != null)
                    this.Status = (SMSGuiStatus)Int32.Parse(sms.Element("Status").Value);
                else
                {
                    switch (SMSStatus)
                    {
                        case SMSStatus.INBOX:
                            {
                                Status = SMSGuiStatus.Inbox;
                                break;
                            }
                        case SMSStatus.Old:
                            {
                                Status = SMSGuiStatus.Inbox;
                                break;
                            }
                        case SMSStatus.Sent:
                            {
                                Status = SMSGuiStatus.Sent;
                                break;
                            }
                        case SMSStatus.Outbox:
                            {
                                Status = SMSGuiStatus.Outbox;
                                break;
                            }
                        case SMSStatus.Draft:
                            {
                                Status = SMSGuiStatus.Draft;
                                break;
                            }
                    }
                }

                // Initialize IsAcknowledged with default value and then overwrite with value from xml file.
                if (sms.Element("IsAcknowledged") != null)
                {
                    // The field is written directly instead of through the setter, so loading a
                    // stored true value does not call AcknowledgeSMS again.
                    this.m_isAcknowledged = Boolean.Parse(sms.Element("IsAcknowledged").Value);
                }
            }
            catch
            {
                // Every exception is caught, so a broken element leaves a partly filled object
                // instead of stopping the caller.
                MbmFramework.Debug.Log(Severity.Error, "Error Parsing XML, SMS Not Correctly created");
            }
        }

        public void Init(SMSContent sms)
        {
            // Replaces the whole content without raising any change notifications.
            m_smsContent = sms;
        }

        private void OnLanguageChanged()
        {
            // Both strings contain localized words, so they must be rebuilt when the language
            // changes.
            FirePropertyChanged(MbmFramework.Text.String.GetName(() => NbrOfSMSString));
            FirePropertyChanged(MbmFramework.Text.String.GetName(() => NbrOfLettersLeftInSMSString));
        }

        private void OnSmsMaxConcatChanged(int index)
        {
            // A new maximum concatenation changes the allowed counts, so the dependent strings are
            // refreshed and the current text is run through the adaptation again.
            FirePropertyChanged(MbmFramework.Text.String.GetName(() => NbrOfAllowedChars));
            FirePropertyChanged(MbmFramework.Text.String.GetName(() => NbrOfSMSString));
            FirePropertyChanged(MbmFramework.Text.String.GetName(() => NbrOfLettersLeftInSMSString));
            EditMessage.SmsContentAdaptedToMaxConcat(this, m_smsContent.text);
        }

        private void OnSmsMessageTextBoxUpdate(String text)
        {
            this.Text = text;
            FirePropertyChanged(MbmFramework.Text.String.GetName(() => NbrOfSMSString));
            FirePropertyChanged(MbmFramework.Text.String.GetName(() => NbrOfLettersLeftInSMSString));
        }

        public XElement ToXmlElement(String nameOfTheElemente)
        {
            // Enums are written as their integer values and the date as ticks, which are the forms
            // Init parses back. Receivers are added as a child built by their own ToXmlElement.
            XElement Sms = new XElement(nameOfTheElemente,
                                    new XElement("ID", ID),
                                    new XElement("SIMIndex", SIMIndex),
                                    new XElement("DateTime", DateTime.Ticks),
                                    new XElement("IsDeliveryReportRequested", IsDeliveryReportRequested.ToString()),
                                    new XElement("IsSMSSavedOnSIM", IsSMSSavedOnSIM.ToString()),
                                    new XElement("IsReplyRequested", IsReplyRequested.ToString()),
                                    new XElement("HasReplied", HasReplied.ToString()),
                                    new XElement("ValidityPeriod", ((int)this.ValidityPeriod).ToString()),
                                    new XElement("SMSClass", ((int)this.SMSClass).ToString()),
                                    new XElement("SMSAttachment", ((int)this.SMSAttachment).ToString()),
                                    new XElement("SMSStatus", ((int)this.SMSStatus).ToString()),
                                    new XElement("Text", this.Text),
                                    new XElement("IsVCardSavedToPhoneBook", this.IsVCardSavedToPhoneBook.ToString()),
                                    new XElement("Status", ((int)this.Status).ToString()),
                                    new XElement("IsAcknowledged", this.IsAcknowledged.ToString())
                                    ,
                                    this.Recivers.ToXmlElement()
                                    );
            return Sms;
        }

        public void UpdateXmlElement(XElement sms)
        {
            // Updates an existing element in place. Element returns null for a missing child, so
            // every required element must already exist or setting Value throws.
            sms.Element("ID").Value = ID.ToString();
            sms.Element("SIMIndex").Value = SIMIndex.ToString();
            sms.Element("DateTime").Value = DateTime.Ticks.ToString();
            sms.Element("SIMIndex").Value = SIMIndex.ToString();
            sms.Element("IsDeliveryReportRequested").Value = IsDeliveryReportRequested.ToString();
            sms.Element("IsSMSSavedOnSIM").Value = IsSMSSavedOnSIM.ToString();
            sms.Element("IsReplyRequested").Value = IsReplyRequested.ToString();
            sms.Element("HasReplied").Value = HasReplied.ToString();
            sms.Element("ValidityPeriod").Value = ((int)ValidityPeriod).ToString();
            sms.Element("SMSClass").Value = ((int)SMSClass).ToString();
            sms.Element("SMSAttachment").Value = ((int)SMSAttachment).ToString();
            sms.Element("SMSStatus").Value = ((int)SMSStatus).ToString();
            // A null Text is written as an empty string.
            sms.Element("Text").Value = (this.Text == null) ? string.Empty : this.Text;

            // Prevent old sms.xml files with missing element from crashing. 
            if (sms.Element("IsAcknowledged") != null)
            {
                sms.Element("IsAcknowledged").Value = this.IsAcknowledged.ToString();
            }
            else
            {
                sms.Add(new XElement("IsAcknowledged", this.IsAcknowledged.ToString()));
            }

            // Prevent old sms.xml files with missing element from crashing. 
            if (sms.Element("IsVCardSavedToPhoneBook") != null)
            {
                sms.Element("IsVCardSavedToPhoneBook").Value = this.IsVCardSavedToPhoneBook.ToString();
            }
            else
            {
                sms.Add(new XElement("IsVCardSavedToPhoneBook", this.IsVCardSavedToPhoneBook.ToString()));

            }
            // Prevent old sms.xml files with missing element from crashing. 
            if (sms.Element("Status") != null)
            {
                sms.Element("Status").Value = ((int)this.Status).ToString();
            }
            else
            {
                sms.Add(new XElement("Status", ((int)this.Status).ToString()));
            }

            // Receivers update their own child element, which must exist.
            Recivers.UpdateXmlElement(sms.Element("Recivers"));
        }

        public bool IsMessageStoredOnSim(SMSContent smsContent)
        {
            // The match uses only the SIM index. No other field of the given content is compared.
            if (this.SIMIndex != smsContent.index)
                return false;
            else
                return true;
        }

        internal bool UpdateStatus()
        {

            // The counters are indexed by each receiver's status value, so the array covers
            // indexes 0 through the value of Draft.
            int[] statusInRecivers = new int[(int)(SMSStatus.Draft) + 1];
            int errorsInSmsToRecivers = 0;
            // 5 statuses defined in SMSStatus

            for (int i = 0; i < 5; i++)
            {
                statusInRecivers[i] = 0;
            }

            // Counts receivers per status and counts those with a non-empty send error code. For
            // example, 3 receivers with 2 Sent and 1 Outbox give Outbox, all 3 Sent give Sent, and
            // 2 Sent with 1 Draft leave the status unchanged. With no receivers, the Sent count 0
            // equals the count 0, so the status becomes Sent.
            foreach (SMSReciverObject reciver in Recivers.TheRecivers)
            {
                statusInRecivers[(int)reciver.SMSStatus]++;

                if (!reciver.SendErrorCode.Equals(String.Empty))
                    errorsInSmsToRecivers++;

            }

            // only if all recivers are in OUTBOX then set this SMS to the same,
            // otherwise set it to SENT_ACKNOWLEDGED if one of the recivers has it.

            if (statusInRecivers[(int)SMSStatus.Sent] == Recivers.TheRecivers.Count)
                SMSStatus = SMSStatus.Sent;
            else if (statusInRecivers[(int)(SMSStatus.Outbox)] > 0)
            {
                SMSStatus = SMSStatus.Outbox;
            }

            // Returns true only when every receiver has a send error. With no receivers, 0 equals
            // 0 and the result is also true.
            if (errorsInSmsToRecivers == Recivers.TheRecivers.Count)
                return true;
            else
                return false;
        }

        public bool IsAlfaNumericSender
        {
            get
            {
                // Only received messages are checked. A received message with no first receiver
                // counts as alphanumeric, and an outgoing one never does.
                if (SMSStatus == SMSStatus.INBOX || SMSStatus == SMSStatus.Old)
                {
                    if (Recivers.GetFirst() == null)
                        return true;
                    else
                        return Recivers.GetFirst().IsAlfaNumericNumber();
                }
                else
                {
                    return false;
                }
            }
        }

        #endregion

        #region Enumerations

        private enum MessageFormat
        {
            SevenBit,
            EightBit,
            Unicode,
        }

        #endregion
        #region CommandEventHandlers

        protected override bool mCanExecute
        {
            get
            {
                // Commands on this object are always enabled.
                return true;
            }
        }

        protected override void HandleCommandExecute(String message)
        {
            // Dispatches on the command name. An unknown name is only logged as a warning.
            switch (message)
            {
                case "ReplyToSms":
                    CommandReplyToSms();
                    break;
                case "ForwardSms":
                    CommandForwardSms();
                    break;
                case "SendOpenSms":
                    CommandSendOpenSms();
                    break;
                case "ResendOpenSms":
                    CommandResendOpenSms();
                    break;
                case "EditOpenSms":
                    CommandEditOpenSms();
                    break;
                case "ToggleSimStored":
                    CommandToggleSimStored();
                    break;
                case "AddVCardToPhonebook":
                    CommandAddVCardToPhonebook();
                    break;
                case "RecoverSmsFromTrash":
                    CommandRecoverSmsFromTrash();
                    break;
                case "DeleteOpenSms":
                    CommandDeleteOpenSms();
                    break;
                default:
                    MbmFramework.Debug.Log(Severity.Warning, "No handler found: {0}", message);
                    break;
            }
        }

        private void CommandDeleteOpenSms()
        {
            // Trash handling belongs to the shared SMS list, which receives this instance.
            MessagingModel.Instance.SMSList.MoveSmsToTrash(this);
        }

        private void CommandRecoverSmsFromTrash()
        {
            MessagingModel.Instance.SMSList.RecoverSmsFromTrash(this);
        }

        private void StartIsWaitingSentEventTimer()
        {
            // Polls once a second for up to 30 seconds on a new thread, and stops early once the
            // flag has been cleared elsewhere.
            MbmFramework.Thread.ExecuteOnNewThread("StartIsWaitingSentEventTimer", () =>
                {
                    for (int i = 0; i < 30; i++)
                    {
                        System.Threading.Thread.Sleep(1000);
                        if (!IsWaitingForMessageSentEvent)
                            break; // Event has now occured. No need to wait more.
                    }

                    // Clearing through the property raises the notification. A false value does
                    // not start another wait.
                    IsWaitingForMessageSentEvent = false;
                });
        }

        private void CommandAddVCardToPhonebook()
        {
            MessagingModel.Instance.SMSList.SaveVCard(this);
        }

        private void CommandReplyToSms()
        {
            // IsProcessing is raised before the synchronous call and lowered after it returns
            // normally. The same pattern is used by the forward, send, resend and edit commands.
            IsProcessing = true;
            this.UserState.ReplyToSms(this);
            IsProcessing = false;
        }

        private void CommandForwardSms()
        {
            IsProcessing = true;
            SendMessage.EditForwardMessage(this);
            IsProcessing = false;
        }

        private void CommandSendOpenSms()
        {
            IsProcessing = true;
            SendMessageComponent.Instance.SendDraft(this);
            IsProcessing = false;
        }

        private void CommandResendOpenSms()
        {
            IsProcessing = true;
            SendMessageComponent.Instance.ResendSMS(this);
            IsProcessing = false;
        }

        private void CommandEditOpenSms()
        {
            IsProcessing = true;
            SendMessage.EditDraft(this);
            IsProcessing = false;
        }

        private void CommandToggleSimStored()
        {
            // Saving to or deleting from the SIM is left to the message store, which receives this
            // instance.
            MessageStoreComponent.Instance.ToggleSimStoredClick(this);
        }
        #endregion
    }
}
