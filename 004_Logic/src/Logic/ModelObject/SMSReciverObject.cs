/*
 * Represents one recipient of an SMS: phone number, status, delivery and message references, send
 * error code, an optional delivery report and an optional linked phonebook entry. Init reads these
 * from a "Reciver" XML element, and ToXmlElement writes the same element names back. The status,
 * error, delivery and name strings are computed on each read, and the setters of their source
 * properties raise the matching notifications so bound views refresh. The only command it handles
 * adds the number to the phonebook.
 */
using System;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Customization;
using System.Xml.Linq;
using Calvalin.MBM;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.Messaging.Style;

namespace Calvalin.Mbm.ModelObject
{
    public class SMSReciverObject: ModelObjectBase
    {
        /// <summary>
        /// Static and not readonly, so one value is shared by all recipients and can be changed at
        /// runtime.
        /// </summary>
        public static int NoOfResendAttemps = 3;
        public static double ResetResendTimerTime = 180;
        SMSStatus m_smsStatus;
        PhoneBookPostObject m_phoneBookPost;
        string m_sendErrorCode;
        DeliveryReportObject m_deliveryReport;


        /// <summary>
        /// A recipient counts as saved when it is linked to a phonebook entry or its number
        /// contains anything besides digits and '+'; for example, "+46701" with no linked entry is
        /// unsaved.
        /// </summary>
        public bool IsNumberSaved { get { return PhoneBookPost != null || IsAlfaNumericNumber(); } }
        public SMSCustomization Customization { get { return MbmPresentation.Customization.Messaging; } }

        public SmsMessage Message   { get { return MbmPresentation.MbmMessage.MessagingMessage; } }
        public MessagingStyle Style { get { return MbmPresentation.MbmStyle.MessagingStyle; } }

        /// <summary>
        /// DeliveryReport.
        /// </summary>
        public DeliveryReportObject DeliveryReport
        {
            get { return m_deliveryReport; }
            // Raises DeliveryReportString, the value the views show, rather than DeliveryReport.
            set { m_deliveryReport = value; FirePropertyChanged("DeliveryReportString"); }
        }
        
        public int DeliveryReference { get; set; }
        public string PhoneNumber { get; set; }
        
        #region Contact Publich Methods
        /// <summary>
        /// PhoneBookPost
        /// </summary>
        public PhoneBookPostObject PhoneBookPost
        {
            get { return m_phoneBookPost; }
            // Raises "Presentation" because the displayed name comes from this entry.
            set { m_phoneBookPost = value; FirePropertyChanged("Presentation"); }
        }
        #endregion

        #region Data Object Publich Methods
        public SMSStatus SMSStatus
        {
            get { return m_smsStatus; }
            set { m_smsStatus = value; FirePropertyChanged("SMSStatusString"); FirePropertyChanged("SMSStatus"); }
        }
        /// <summary>
        /// SendErrorCode.
        /// </summary>
        public string SendErrorCode
        {
            get { return m_sendErrorCode; }
            set { m_sendErrorCode = value; FirePropertyChanged("SendErrorCodeString"); }
        }
        public int MessageReference { get;  set; }

        #endregion

        public string SMSStatusString{
            get
            {
                string smsStatus = string.Empty;

                // Inbox and Reports both show the inbox label; any status not listed here leaves
                // the result empty.
                switch (SMSStatus)
                {
                    case SMSStatus.Inbox:
                        smsStatus = Message.MainMenuInbox;
                        break;
                    case SMSStatus.Reports:
                        smsStatus = Message.MainMenuInbox;
                        break;
                    case SMSStatus.Sent:
                        smsStatus = Message.MainMenuSent;
                        break;
                    case SMSStatus.Outbox:
                        smsStatus = Message.MainMenuOutbox;
                        break;
                    case SMSStatus.Draft:
                        smsStatus = Message.MainMenuDraft;
                        break;
                }
                return smsStatus;
            }
        }

        public string SendErrorCodeString
        {
            get
            {
                int errorCode;
                // Non-numeric text or 0 gives an empty string. Only 2201 gets its own text; every
                // other number, including 2200 and 2202, gives the no-service text. For example,
                // "2201" gives number-not-allowed, "17" gives no-service and "" gives empty.
                if (!int.TryParse(SendErrorCode, out errorCode) || errorCode == 0)
                    return string.Empty;
                else if (2201 == int.Parse(SendErrorCode))
                    return Message.ErrorMessageNumberNotAllowed;
                else if (2202 == int.Parse(SendErrorCode))
                    return Message.ErrorMessageNoService;
                else if (2200 == int.Parse(SendErrorCode))
                    return Message.ErrorMessageNoService;
                else
                    //unknown error
                    return Message.ErrorMessageNoService;
            }

        }

        public string DeliveryReportString
        {
            get
            {
                // Any attached report gives the delivered text; the report's contents are not
                // consulted.
                if (DeliveryReport == null)
                    return "";
                else
                    return Message.Delivered;

            }
        }

        /// <summary>
        /// Presentation.
        /// </summary>
        public string Presentation
        {
            get
            {
                // The phonebook name wins over the raw number; with neither set, the result is
                // null.
                if (PhoneBookPost != null)
                    return PhoneBookPost.Name;
                else
                    return PhoneNumber;
            }
        }

        #region Construction
        /// <summary>
        /// SMSReciverObject.
        /// </summary>
        public SMSReciverObject()
        {
            // Goes through the setter, so SendErrorCode starts as empty rather than null and
            // SendErrorCodeString parses it to empty.
            SendErrorCode = "";
        }
      
        #endregion

        private int resendCounter;
        public int ResendCounter
        {
            get
            {

                return resendCounter;
            }
            set
            {
                resendCounter = value;
            }
        }

        private DateTime resendTime;
        public DateTime ResendTime
        {
            get
            {

                return resendTime;
            }
            set
            {
                resendTime = value;
            }
        }


        
        public void Init(XElement xml)
        {
            // DeliveryReport is optional in the XML. When present, a new report object is created
            // through ModelObjectFactory and filled from that child; otherwise any previous report
            // is cleared.
            if (xml.Element("DeliveryReport") != null)
            {
                DeliveryReport = ModelObjectFactory.Create<DeliveryReportObject>();
                DeliveryReport.Init(xml.Element("DeliveryReport"));
                
            }
            else
            {
                DeliveryReport = null;
            }

            // DeliveryReference, PhoneNumber, SMSStatus and MessageReference are required: a
            // missing element makes the Value access throw, and non-integer text makes int.Parse
            // throw FormatException. Only SendErrorCode falls back to empty.
            DeliveryReference = int.Parse(xml.Element("DeliveryReference").Value);
            SendErrorCode = xml.Element("SendErrorCode") != null ? xml.Element("SendErrorCode").Value : "";
            PhoneNumber = xml.Element("PhoneNumber").Value;
            SMSStatus = (SMSStatus)int.Parse(xml.Element("SMSStatus").Value);
            MessageReference = int.Parse(xml.Element("MessageReference").Value);
            // Resend time is set to the load time rather than read from the XML.
            resendTime = DateTime.Now;
        }

        internal XElement ToXmlElement()
        {
        
            // Element names match those read by Init; SMSStatus is written as its integer value so
            // Init can cast it back.
            XElement xml = new XElement("Reciver",
            new XElement ("DeliveryReference",DeliveryReference),
            new XElement ("SendErrorCode",SendErrorCode),
            new XElement ("PhoneNumber",PhoneNumber),
            new XElement ("SMSStatus",((int)SMSStatus).ToString()),
            new XElement ("MessageReference",MessageReference)
            );
            if (DeliveryReport != null)
            {
                xml.Add(DeliveryReport.ToXmlElement());

            }

            return xml;
        }

        internal bool IsAlfaNumericNumber()
        {
            // A null number counts as alphanumeric, while an empty string has no characters and
            // counts as numeric. For example, "+4670" gives false, and "Info" gives true at 'I'.
            if (PhoneNumber == null) return true;
            foreach (char c in PhoneNumber)
                if (!char.IsDigit(c) && c != '+')
                    return true;

            return false;
        }

        void CommandAddContactFromOpenSms()
        {
            MessagingModel.Instance.PhoneBook.AddNumberToPhoneBook(PhoneNumber);
            MessagingModel.Instance.UserState.CloseSMS();
        }

        protected override bool mCanExecute
        {
            get
            {
                return true;
            }
        }

        protected override void HandleCommandExecute(string message)
        {
            switch (message)
            {
                // Only this exact command string is acted on; any other message is ignored.
                case "AddContactFromOpenSms":
                    CommandAddContactFromOpenSms();
                    break;
               
            }
        }
    }
   
}
