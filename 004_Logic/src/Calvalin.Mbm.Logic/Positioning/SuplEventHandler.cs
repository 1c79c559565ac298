/*
 * Turns network-initiated SUPL notifications from the device into events the user answers in a
 * tray pop-up, and records each event once it is answered or replaced. OnGpsSuplNotify builds the
 * text and buttons, makes the event current through AddNewEvent and turns on the tray
 * notification. The EventOk, EventYes and EventNo commands pass the current event to
 * HandleSuplEventResponse. That method moves the event into the newest-first history, resets the
 * notification and, for verification requests, sends the answer back to the device.
 * InitializeComponent must run before notifications are received.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Windows;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.ModelComponent;
using System.Linq;
using Calvalin.MBM;

namespace Calvalin.Mbm.ModelComponent
{
    /// <summary>
    /// Single shared instance, reached through Instance.
    /// </summary>
    class SuplEventHandler : ModelComponentBase, ISuplEventHandler
    {
        /// <summary>
        /// Answered and replaced events, newest first, since each one is added with AddFirst.
        /// </summary>
        private LinkedList<SuplEventObject> m_history;
        bool m_isVisible;
        private static SuplEventHandler mInstance;

        private IDeviceComponent Device
        {
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }

        private IPositioningUserState UserState
        {
            get {
                 return ModelComponentFactory.GetInstance<IPositioningUserState>(); 
            }
        }

        #region Properties

        /// <summary>
        /// Returns a new list copied from the history on each read, so changing the returned list
        /// does not change the history; assignments are ignored.
        /// </summary>
        public List<SuplEventObject> History
        {
            get
            {
                IEnumerable<SuplEventObject> ret = from o in m_history select o;
                return ret.ToList();
            }
            set { }

        }

        public SuplEventObject CurrentEvent { get; set; }
        public string WindowTitle { get; set; }
        public bool HasCurrentEvent { get; set; }

        public GPSCustomization Customization
        {
            get { return MbmPresentation.Customization.Positioning; }
        }

        public GpsMessage Message
        {
            get { return MbmPresentation.MbmMessage.PositioningMessage; }
        }

        public bool IsVisible
        {
            get { return m_isVisible; }
            // Raises a change notification on every assignment, even when the value has not
            // changed.
            set
            {
                m_isVisible = value; 
                FirePropertyChanged("IsVisible");
            }
        }

        public static SuplEventHandler Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new SuplEventHandler();
                }

                return mInstance;
            }
        }

        #endregion

        #region Constructor

        private SuplEventHandler()
        {
            m_history = new LinkedList<SuplEventObject>();
            IsVisible = false;
        }

        #endregion // Constructor

        protected override bool mCanExecute
        {
            get { return true; }
        }

        /// <summary>
        /// Dispatches the view's command strings; any other string is ignored.
        /// </summary>
        protected override void HandleCommandExecute(string message)
        {
            switch (message)
            {
                case "EventOk":

                    CommandEventOk();

                    break;

                case "EventYes":

                    CommandEventYes();

                    break;

                case "EventNo":

                    CommandEventNo();

                    break;

            }
        }

        public override void InitializeComponent()
        {
            InitEvents();
        }

        private void InitEvents()
        {
            Device.Interface.RegisterCallback(EventType.GPS_SUPL_NOTIFY, OnGpsSuplNotify);
            Device.Interface.StartNotify(EventType.GPS_SUPL_NOTIFY);
        }

        private void SyncronizeComponent()
        {

        }

        public override void Dispose()
        {
            //Do nothing.
        }

        /// <summary>
        /// Runs on the main thread. An event that is still open is closed with the response "No
        /// Response" and moved into the history before the new one becomes current, so at most one
        /// event is open at a time. The pane is then shown.
        /// </summary>
        public void AddNewEvent(SuplEventObject newEvent)
        {
            MbmFramework.Thread.ExecuteOnMainThread(() =>
            {
                //Finish opened event
                if (CurrentEvent != null)
                {
                    finishCurrentEvent("No Response");
                }

                CurrentEvent = newEvent;
                FirePropertyChanged("CurrentEvent");
                IsVisible = true;

            });
        }

        /// <summary>
        /// Public way to close an event: it records the response and hides the pane. The private
        /// method below leaves visibility unchanged, and AddNewEvent relies on that when it
        /// replaces an event.
        /// </summary>
        public void FinishCurrentEvent(string response)
        {
            finishCurrentEvent(response);
            IsVisible = false;
        }

        /// <summary>
        /// Does nothing when there is no current event. Otherwise it stores the response, moves the
        /// event to the front of the history and clears the current slot.
        /// </summary>
        private void finishCurrentEvent(string response)
        {
            if (CurrentEvent != null)
            {
                CurrentEvent.Response = response;
                m_history.AddFirst(CurrentEvent);
                CurrentEvent = null;
                FirePropertyChanged("History");
            }
        }

        private void CommandEventNo()
        {
            HandleSuplEventResponse(MbmDialogResult.NO, CurrentEvent);
        }

        private void CommandEventYes()
        {
            HandleSuplEventResponse(MbmDialogResult.YES, CurrentEvent);
        }

        private void CommandEventOk()
        {
            HandleSuplEventResponse(MbmDialogResult.OK, CurrentEvent);
        }

        /// <summary>
        /// A null event returns at once, so the notification is not reset. For a notification, the
        /// event closed is always CurrentEvent, and the response is recorded as the enum name:
        /// MbmDialogResult.YES gives "YES". Only the two verification types reply to the device.
        /// They send true for YES and false for NO or OK, keyed by the event's Reference.
        /// </summary>
        public void HandleSuplEventResponse(MbmDialogResult messageBoxResult, SuplEventObject suplEventObject)
        {
            if (suplEventObject == null)
            {
                return;
            }

            if (suplEventObject.IsNotification)
            {
                FinishCurrentEvent(messageBoxResult.ToString());
            }

            //Reset notify
            UserState.CloseShowNotify();

            if (suplEventObject.IsNotification)
            {
                //Network Init
                if (suplEventObject.MessageType == GPSSuplNIMessageType.GPS_SUPL_NI_VERIFY ||
                    suplEventObject.MessageType == GPSSuplNIMessageType.GPS_SUPL_NI_VERIFY_USER_HAS_MORE_TIME)
                {
                    bool result = messageBoxResult == MbmDialogResult.YES;
                    Device.Interface.VerifySuplNotification(
                        suplEventObject.Reference,
                        result);
                }
            }

        }

        /// <summary>
        /// Device callback. The first switch picks the base text and buttons by type. The two
        /// verification types get a yes/no question and privacy override gets an OK notice.
        /// Indication, or any type not listed, leaves the text empty.
        /// </summary>
        internal void OnGpsSuplNotify(object sender, GPSSuplNotifyEventArgs e)
        {
            MbmFramework.Debug.Log(Severity.DEBUG, "OnGpsSuplNotify recived", "");
            #region Format Message
            string text = String.Empty;
            MessageBoxButton buttons = MessageBoxButton.OK;

            switch (e.MessageType)
            {
                case GPSSuplNIMessageType.GPS_SUPL_NI_VERIFY:
                case GPSSuplNIMessageType.GPS_SUPL_NI_VERIFY_USER_HAS_MORE_TIME:
                    text = Message.AllowServiceToUseCurrentPosition;
                    buttons = MessageBoxButton.YesNo;
                    break;

                case GPSSuplNIMessageType.GPS_SUPL_NI_PRIVACY_OVERRIDE:
                    text = Message.ServiceUsingCurrentPosition;
                    buttons = MessageBoxButton.OK;
                    break;
                case GPSSuplNIMessageType.GPS_SUPL_NI_INDICATION:
                    //Do nothing.
                    break;
            }

            // For example, a GPS_SUPL_NI_VERIFY with requestor "A" and an empty client name ends
            // up as the question text, then "\n", the requester label and "A". After that come
            // "\n\n" and the note on what happens with no answer.
            if (e.RequestorIdText.Length > 0)
            {
                text += "\n" + Message.Requester + e.RequestorIdText;
            }

            if (e.ClientNameText.Length > 0)
            {
                text += "\n" + Message.ClientName + e.ClientNameText;
            }

            switch (e.MessageType)
            {
                case GPSSuplNIMessageType.GPS_SUPL_NI_VERIFY:
                    text += "\n\n" + Message.VerificationAllowedOnNoAnswer;
                    break;

                case GPSSuplNIMessageType.GPS_SUPL_NI_VERIFY_USER_HAS_MORE_TIME:
                    text += "\n\n" + Message.VerificationDeniedOnNoAnswer;
                    break;

                case GPSSuplNIMessageType.GPS_SUPL_NI_PRIVACY_OVERRIDE:
                    //Do nothing.
                    break;
                case GPSSuplNIMessageType.GPS_SUPL_NI_INDICATION:
                    //Do nothing.
                    break;
            }
            #endregion // Format Message

            //Show popup info pane on tray bar 
            if (e.MessageType != GPSSuplNIMessageType.GPS_SUPL_NI_INDICATION)
            {
                // Indication messages create no event and no tray notification; every other type
                // becomes the current event, including types not listed above. IsYesNoMode is true
                // only for the two verification types, and Reference keeps the device message id
                // for the later reply.
                SuplEventObject newEvent = new SuplEventObject
                {
                    Text = text,
                    IsNotification = true,
                    Reference = e.MessageID,
                    IsYesNoMode = buttons == MessageBoxButton.YesNo,
                    MessageType = e.MessageType
                };

                AddNewEvent(newEvent);

                //Turn on notify
                UserState.ShowNotify = true;
                // Raised on this component as well as being set on UserState.
                FirePropertyChanged("ShowNotify");
            }
            // Fired for every notification type, including indications.
            FireModelEvent("OpenGUI");
        }

    }

    /// <summary>
    /// Plain data for one SUPL pop-up: its text, the device message id in Reference, the user's
    /// answer once recorded, and the type that decides whether a reply is sent to the device.
    /// </summary>
    public class SuplEventObject
    {
        public string Text { get; set; }
        public int Reference { get; set; }
        public string Response { get; set; }
        public bool IsYesNoMode { get; set; }
        public bool IsNotification { get; set; }
        public GPSSuplNIMessageType MessageType
        {
            get;
            set;
        }
    }
}
