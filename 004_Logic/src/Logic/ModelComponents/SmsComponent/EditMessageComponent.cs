/*
 * Sizes SMS text into concatenated message parts and keeps it within the configured part limit.
 * Each entry point first runs CalculatePotentialMessageSize, which picks a format with
 * GetMessageFormat and stores the part count, the characters in the last part and that part's
 * capacity in instance fields. The callers then copy those fields into an SMSObject. When the
 * count exceeds SMSConfigObject.NbrOfMessagesAllowed, MessageLengthCutOff truncates the text to
 * the total from CalculateNbrOfAllowedChars, or the dialog overload may raise the configured
 * maximum instead. The per-format capacity tables built by initFormatLookUp are shared state that
 * the non-7-bit sizing path and the part-total loops read.
 */
namespace Calvalin.Mbm.ModelComponent
{
    using Calvalin.Mbm.Framework;
    using Calvalin.Mbm.Messaging;
    using Calvalin.Mbm.Model;
    using Calvalin.Mbm.ModelObject;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Handle the text in the send message
    /// </summary> 
    internal class EditMessageComponent : ModelComponentBase, IEditMessageComponent
    {
        #region Enum

        /// <summary>
        /// Encoding chosen for the current text; it selects the row read from every capacity table
        /// below.
        /// </summary>
        private enum MessageFormat
        {
            SevenBit,
            EightBit,
            Unicode
        }

        #endregion

        #region Fields

        private static EditMessageComponent mInstance;
        /// <summary>
        /// Format found by the most recent sizing; until the first sizing it holds the enum
        /// default, SevenBit.
        /// </summary>
        private MessageFormat m_messageFormat;
        private string m_smsText = string.Empty;
        /// <summary>
        /// Per-format capacity tables keyed by MessageFormat. The max table is also the null check
        /// that tells callers whether the tables have been built.
        /// </summary>
        private System.Collections.Generic.Dictionary<MessageFormat, int> m_FormatMaxLengthLookUp;
        private System.Collections.Generic.Dictionary<MessageFormat, int> m_FormatFirstMessageLengthLookUp;
        private System.Collections.Generic.Dictionary<MessageFormat, int> m_FormatSecondMessageLengthLookUp;
        private System.Collections.Generic.Dictionary<MessageFormat, int> m_FormatOtherMessageLengthLookUp;
        /// <summary>
        /// Results of the last CalculatePotentialMessageSize call: part count, characters in the
        /// last part, and that last part's capacity.
        /// </summary>
        private int m_nbrOfMessages;
        private int m_charsWrittenInMessage;
        private int m_charsAllowedInMessage;
        #endregion

        #region Constructors

        #endregion

        #region Properties

        /// <summary>
        /// These properties resolve the component from the factory on every access rather than
        /// caching it.
        /// </summary>
        private ISendMessageComponent SendMessage
        {
            get
            {
                return ModelComponentFactory.GetInstance<ISendMessageComponent>();
            }
        }

        private ISmsConfigComponent Configuration
        {
            get
            {
                return ModelComponentFactory.GetInstance<ISmsConfigComponent>();
            }
        }

        /// <summary>
        /// Localized dialog texts used by the confirmation overload.
        /// </summary>
        private Calvalin.Mbm.Message.SmsMessage Message
        {
            get { return Calvalin.Mbm.MbmPresentation.MbmMessage.MessagingMessage; }
        }

        private IDeviceComponent Device
        {
            get
            {
                return ModelComponentFactory.GetInstance<IDeviceComponent>();
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Update sms message box
        /// </summary>
        public event SmsMessageTextBoxUpdateDelegate SmsMessageTextBoxUpdate;
        #endregion

        #region Public methods

        /// <summary>
        /// Created on first access; the private constructor below leaves this property as the only
        /// way to obtain an instance.
        /// </summary>
        public static EditMessageComponent Instance
        {
            get
            {
                if (mInstance == null)
                    mInstance = new EditMessageComponent();

                return mInstance;
            }
        }
        private EditMessageComponent() { }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        public override void InitializeComponent() {}

        /// <summary>
        /// Synchronizes the component.
        /// </summary>
        private void SyncronizeComponent() { }

        #endregion

        #region MessageComponentBase Members
        /// <summary>
        /// Disposes this model component
        /// </summary>
        public override void  Dispose() { }

        /// <summary>
        /// Commands are always reported as executable; HandleCommandExecute does nothing with them.
        /// </summary>
        protected override bool mCanExecute
        {
            get { return true; }
        }

        protected override void HandleCommandExecute(string message) {}

        

        /// <summary>
        /// Capacity of a single part for the format of the last sized text. The tables are built
        /// here if needed, because the 7-bit sizing path never builds them.
        /// </summary>
        public int NbrOfCharsInFirstMessage()
        {
            if (m_FormatMaxLengthLookUp == null)
            {
                initFormatLookUp();
            }

            return m_FormatFirstMessageLengthLookUp[m_messageFormat];
        }

        /// <summary>
        /// Initializes the Allowed lenght for the different message formats
        /// </summary>
        private void initFormatLookUp()
        {
            // Each call replaces all four tables with new dictionaries. Parts after the first get
            // a different capacity for the second part and for the third and later parts.
            m_FormatMaxLengthLookUp = new System.Collections.Generic.Dictionary<MessageFormat, int>();
            m_FormatMaxLengthLookUp.Add(MessageFormat.SevenBit, 1530);
            m_FormatMaxLengthLookUp.Add(MessageFormat.EightBit, 1340);
            m_FormatMaxLengthLookUp.Add(MessageFormat.Unicode, 670);

            m_FormatFirstMessageLengthLookUp = new System.Collections.Generic.Dictionary<MessageFormat, int>();
            m_FormatFirstMessageLengthLookUp.Add(MessageFormat.SevenBit, 160);
            m_FormatFirstMessageLengthLookUp.Add(MessageFormat.EightBit, 140);
            m_FormatFirstMessageLengthLookUp.Add(MessageFormat.Unicode, 70);

            m_FormatSecondMessageLengthLookUp = new System.Collections.Generic.Dictionary<MessageFormat, int>();
            m_FormatSecondMessageLengthLookUp.Add(MessageFormat.SevenBit, 146);
            m_FormatSecondMessageLengthLookUp.Add(MessageFormat.EightBit, 128);
            m_FormatSecondMessageLengthLookUp.Add(MessageFormat.Unicode, 64);

            m_FormatOtherMessageLengthLookUp = new System.Collections.Generic.Dictionary<MessageFormat, int>();
            m_FormatOtherMessageLengthLookUp.Add(MessageFormat.SevenBit, 153);
            m_FormatOtherMessageLengthLookUp.Add(MessageFormat.EightBit, 134);
            m_FormatOtherMessageLengthLookUp.Add(MessageFormat.Unicode, 67);
        }

        #endregion

        #region MessageHandling

        /// <summary>
        /// Sizes newMessage, updates the SMSObject's counters and returns the text to show,
        /// truncated if needed. This method subscribes OnSmsMessageTextBoxUpdate to the object's
        /// event on every call, so this component re-raises that event.
        /// </summary>
        public String SmsContentAdaptedToMaxConcat(SMSObject sms, string newMessage)
        {           
            string textInSmsBoxLocal = string.Empty;

            sms.SmsMessageTextBoxUpdate += new SmsMessageTextBoxUpdateDelegate(OnSmsMessageTextBoxUpdate);

            // The part count from before this edit; the loops below use it to adjust the running
            // total one part at a time.
            int nbrOfMessagesOriginal = sms.NbrOfMessagesInSMS;

            CalculatePotentialMessageSize(newMessage);

            if (nbrOfMessagesOriginal != m_nbrOfMessages)
            {
                if (m_nbrOfMessages > nbrOfMessagesOriginal)
                {
                    // Growing: for each new part boundary k, add the capacity of part k, so the
                    // total covers every part before the last. Example, 7-bit going from 1 to 3
                    // parts: k=1 adds 160 and k=2 adds 146, giving 306.
                    for (int k = nbrOfMessagesOriginal; k != m_nbrOfMessages; k++)
                    {
                        switch (k)
                        {
                            case 0:
                                sms.TotalCharsInMessage = 0;
                                break;
                            case 1:
                                sms.TotalCharsInMessage += m_FormatFirstMessageLengthLookUp[m_messageFormat];
                                break;
                            case 2:
                                sms.TotalCharsInMessage += m_FormatSecondMessageLengthLookUp[m_messageFormat];
                                break;
                            default:
                                sms.TotalCharsInMessage += m_FormatOtherMessageLengthLookUp[m_messageFormat];
                                break;
                        }
                    }
                }
                else
                {
                    // Shrinking walks the same steps in reverse and subtracts the capacity of part
                    // k-1. Example, 7-bit going from 3 to 1 part: k=3 subtracts 146 and k=2
                    // subtracts 160, bringing 306 back to 0.
                    for (int k = nbrOfMessagesOriginal; k != m_nbrOfMessages; k--)
                    {
                        switch (k)
                        {
                            case 1:
                                sms.TotalCharsInMessage = 0;
                                break;
                            case 2:
                                sms.TotalCharsInMessage -= m_FormatFirstMessageLengthLookUp[m_messageFormat];
                                break;
                            case 3:
                                sms.TotalCharsInMessage -= m_FormatSecondMessageLengthLookUp[m_messageFormat];
                                break;
                            default:
                                sms.TotalCharsInMessage -= m_FormatOtherMessageLengthLookUp[m_messageFormat];
                                break;
                        }
                    }
                }
            }

            // Truncation happens only when the limit is exceeded and the SMS has ID -1. Only then
            // are subscribers told to replace the box text.
            if ((m_nbrOfMessages > SMSConfigObject.NbrOfMessagesAllowed) && (sms.ID == -1))
            {
                textInSmsBoxLocal = MessageLengthCutOff(newMessage);

                if (SmsMessageTextBoxUpdate != null)
                {
                    SmsMessageTextBoxUpdate(textInSmsBoxLocal);
                }
            }
            else
            {
                textInSmsBoxLocal = newMessage;
            }

            // NbrOfLettersInSMS gets the last part's capacity and NbrOfLettersLeftInSMS gets the
            // characters written in it, exactly as assigned here.
            sms.NbrOfLettersInSMS = m_charsAllowedInMessage;
            sms.NbrOfLettersLeftInSMS = m_charsWrittenInMessage;
            sms.NbrOfMessagesInSMS = m_nbrOfMessages;
            sms.NbrOfAllowedChars = CalculateNbrOfAllowedChars();

            return textInSmsBoxLocal;
        }

        /// <summary>
        /// Dialog-driven variant that returns a new SMSObject and leaves the passed one unchanged.
        /// It reads the text into the shared m_smsText field.
        /// </summary>
        public SMSObject SmsContentAdaptedToMaxConcat(SMSObject sms)
        {
            m_smsText = sms.SMSContent.text;
            var createdSMS = ModelObjectFactory.Create<SMSObject>(); 
            // Input End validation
            Converters.ModuleStatusToIsModuleInserted moduleStatusToIsModuleInserted = new Converters.ModuleStatusToIsModuleInserted();
            // The question is offered only when the converter reports the module as inserted and
            // no outbox resend is running. Otherwise the text is cut with an information message.
            bool lModuleInserted = ((bool)moduleStatusToIsModuleInserted.Convert(Device.ModuleState, null, null, null)) && (!SendMessage.IsResendingOutbox);

            CalculatePotentialMessageSize(m_smsText);
            if (m_nbrOfMessages > SMSConfigObject.NbrOfMessagesAllowed)
            {
                if (!lModuleInserted)
                {
                    // Information
                    Calvalin.Mbm.MbmPresentation.UserMessage.Show(Message.MessageBoxMessageTooLongSettingsDisabledText,
                                                                 Message.MessageBoxMessageExceedsLimitHeader,
                                                                  Calvalin.Mbm.MbmMessageBoxButton.OK,
                                                                  Calvalin.Mbm.MbmMessageBoxImage.Information, 500, 150);
                    // make the message fit
                    m_smsText = MessageLengthCutOff(m_smsText);
                }
                else
                {

                    // Question
                    var button = Calvalin.Mbm.MbmPresentation.UserMessage.Show(Message.MessageBoxChangeMessageLengthText,
                                                                  Message.MessageBoxMessageExceedsLimitHeader,
                                                                  Calvalin.Mbm.MbmMessageBoxButton.YesNo,
                                                                  Calvalin.Mbm.MbmMessageBoxImage.Question);

                    // Yes keeps the full text and raises the configured maximum to the needed part
                    // count. No truncates the text. Any other result leaves the text unchanged.
                    if (button == Calvalin.Mbm.MbmDialogResult.Yes)
                    {
                        // to allow more concatenated message parts
                        Configuration.MaxConcatenated = m_nbrOfMessages;
                        Configuration.ApplyMaxConcatenated();
                    }
                    else if (button == Calvalin.Mbm.MbmDialogResult.No)
                    {
                        // make the message fit
                        m_smsText = MessageLengthCutOff(m_smsText);
                    }
                }
            }

            // The counters come from the last sizing. After a cut, MessageLengthCutOff has already
            // re-sized the shortened text.
            createdSMS.Text = m_smsText;
            createdSMS.NbrOfLettersInSMS = m_charsAllowedInMessage;
            createdSMS.NbrOfLettersLeftInSMS = m_charsWrittenInMessage;
            createdSMS.NbrOfMessagesInSMS = m_nbrOfMessages;
            createdSMS.NbrOfAllowedChars = CalculateNbrOfAllowedChars();
            return createdSMS;
        }

        /// <summary>
        /// Adds up the capacity of every allowed part for the current format. Example: 3 allowed
        /// 7-bit parts give 160+146+153=459, and 2 Unicode parts give 70+64=134. If zero parts are
        /// allowed, the result is 0.
        /// </summary>
        private int CalculateNbrOfAllowedChars()
        {
            // Called unconditionally so that the tables exist even after only 7-bit sizing has
            // run.
            initFormatLookUp();
            int iMaxNumOfChars = 0;

            for (int i = 1; i <= SMSConfigObject.NbrOfMessagesAllowed; i++)
            {
                if (i == 1)
                {
                    iMaxNumOfChars = m_FormatFirstMessageLengthLookUp[m_messageFormat];
                }
                else if (i == 2)
                {
                    iMaxNumOfChars += m_FormatSecondMessageLengthLookUp[m_messageFormat];
                }
                else if (i > 2)
                {
                    iMaxNumOfChars += m_FormatOtherMessageLengthLookUp[m_messageFormat];
                }
            }
            return iMaxNumOfChars;
        }

        /// <summary>
        /// Leaves content unchanged unless the last sizing exceeded the limit. In that case it
        /// keeps only the first CalculateNbrOfAllowedChars characters.
        /// </summary>
        private string MessageLengthCutOff(string smsContent)
        {
            if (m_nbrOfMessages > SMSConfigObject.NbrOfMessagesAllowed)
            {
                //cut the sms content to fit in the message
                int charactersAllowed = CalculateNbrOfAllowedChars();
                smsContent = smsContent.Remove(charactersAllowed);
                // Re-sizing is needed so that the part count and counters describe the shortened
                // text, not the original.
                CalculatePotentialMessageSize(smsContent);
            }

            return smsContent;
        }

        /// <summary>
        /// The 7-bit path delegates the counts to EncodedBytes. The other formats count UTF-16
        /// chars against the tables.
        /// </summary>
        private void CalculatePotentialMessageSize(string content)
        {
            m_messageFormat = GetMessageFormat(content);

            if (m_messageFormat == MessageFormat.SevenBit)
            {
                int nbrOfMessages;
                int charsWritten;
                int charsLeft;
                EncodedBytes.Calculate7BitSpace(content, out nbrOfMessages, out charsWritten, out charsLeft);
                m_nbrOfMessages = nbrOfMessages;
                m_charsWrittenInMessage = charsWritten;
                // Capacity of the last part is what has been written into it plus what is left.
                m_charsAllowedInMessage = charsWritten + charsLeft;
            }
            else
            {
                if (m_FormatMaxLengthLookUp == null)
                {
                    initFormatLookUp();
                }
                // Determine number of Message Units by using message length
                // From Spec: Per SMS and UD field, the maximum message lengths are as follows:
                // 160 7 bit characters (70 UCS2 encoded characters)
                //	In multiple messages: 153 7 bit characters (67 UCS2 encoded characters)

                int MaxLength = m_FormatMaxLengthLookUp[m_messageFormat];
                int messageLength = content.Length;
                int messageUnits;
                int charactersAllowed = 0;
                int charactersWritten = 0;

                // Unicode example using the capacities 70, 64 and 67. A length of 50 gives 1 part
                // with 50 written of 70.
                if (messageLength <= m_FormatFirstMessageLengthLookUp[m_messageFormat])
                {
                    messageUnits = 1;
                    charactersAllowed = m_FormatFirstMessageLengthLookUp[m_messageFormat];
                    charactersWritten = messageLength;
                }
                else if (messageLength <= m_FormatFirstMessageLengthLookUp[m_messageFormat] + m_FormatSecondMessageLengthLookUp[m_messageFormat])
                {
                    messageUnits = 2;
                    charactersAllowed = m_FormatSecondMessageLengthLookUp[m_messageFormat];
                    charactersWritten = messageLength - (m_FormatFirstMessageLengthLookUp[m_messageFormat]);
                }
                else
                {
                    // Example: a length of 150 gives (150-134)/67+3 = 3 parts with 16 written of
                    // 67.
                    messageUnits = ((messageLength - m_FormatFirstMessageLengthLookUp[m_messageFormat] - m_FormatSecondMessageLengthLookUp[m_messageFormat])
                        / (m_FormatOtherMessageLengthLookUp[m_messageFormat])) + 3;

                    charactersAllowed = m_FormatOtherMessageLengthLookUp[m_messageFormat];
                    charactersWritten = messageLength - m_FormatFirstMessageLengthLookUp[m_messageFormat]
                                                      - m_FormatSecondMessageLengthLookUp[m_messageFormat]
                                                      - m_FormatOtherMessageLengthLookUp[m_messageFormat] * (messageUnits - 3);
                    // Corner case
                    if (charactersWritten == 0)
                    {
                        messageUnits--;
                        charactersWritten = m_FormatOtherMessageLengthLookUp[m_messageFormat];
                    }
                }

                m_nbrOfMessages = messageUnits;
                m_charsWrittenInMessage = charactersWritten;
                m_charsAllowedInMessage = charactersAllowed;
            }
        }

        /// <summary>
        /// Example: if the text is not 7-bit encodable and its highest char code is 0x00FF, the
        /// result is EightBit; any char at 0x0100 or above gives Unicode.
        /// </summary>
        private MessageFormat GetMessageFormat(string text)
        {
            // bol sevenBitFormat = true, default
            if (EncodedBytes.Is7BitEncodable(text))
                return MessageFormat.SevenBit;

            int unicodeMax = 0;

            // Guards Max(), which throws on an empty sequence. If empty text reaches this point,
            // it is classed EightBit.
            if (text.Length > 0)
            {
                unicodeMax = text.ToCharArray().Max();
            }

            if (unicodeMax < 0x100)
                return MessageFormat.EightBit;

            return MessageFormat.Unicode;
        }

        /// <summary>
        /// Forwards the SMSObject's event to this component's subscribers. The null check skips the
        /// call when nobody is listening.
        /// </summary>
        private void OnSmsMessageTextBoxUpdate(string text)
        {
            if (SmsMessageTextBoxUpdate != null)
            {
                SmsMessageTextBoxUpdate(text);
            }
        }
        #endregion
    }
}
