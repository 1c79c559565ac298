/*
 * Keeps the SUPL certificate prompt state for the positioning UI: one pending event shown to the
 * user plus a newest-first history of answered ones. Device callbacks registered in
 * InitializeComponent feed it. An unknown SUPL certificate becomes a pending event through
 * AddNewEvent, and the UI's EventOk, EventYes or EventNo commands go through
 * HandleSuplEventResponse, which records the answer, hides the prompt and reports the verdict to
 * the device. Provisioning documents are answered inside their callback through a PIN or Yes/No
 * dialog and never touch the pending event. CurrentEvent, the history and IsVisible are shared by
 * these paths, and changes are announced with FirePropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Presentation;

namespace Calvalin.Mbm.ModelComponent
{
    class DeviceCertification: ModelComponentBase, IDeviceCertification
    {

        /// <summary>
        /// Builds a new list from m_history on each get, so callers see the newest event first and
        /// cannot change the stored history through it, although the items are the same objects.
        /// The setter discards the assigned value.
        /// </summary>
        public List<SuplEventObject> History { get { return m_history.Select(o => o).ToList(); } set {; } }

        /// <summary>
        /// Answered events, newest first, because finishCurrentEvent inserts at the front.
        /// </summary>
        private LinkedList<SuplEventObject> m_history;
        public SuplEventObject CurrentEvent { get; set; }
        public string WindowTitle { get; set; }
        public bool HasCurrentEvent { get; set; }

        private bool m_isVisible;

        #region Singleton init

        private static DeviceCertification mInstance;

        /// <summary>
        /// Created lazily on first access and reused afterwards; the constructor is private, so
        /// this is the only way to obtain an instance.
        /// </summary>
        public static DeviceCertification Instance
        {
            get
            {
                if (mInstance == null)
                    mInstance = new DeviceCertification();
                return mInstance;
            }
        }

        /// <summary>
        /// Setting IsVisible through the property raises an IsVisible change notification during
        /// construction.
        /// </summary>
        private DeviceCertification()
        {
            m_history = new LinkedList<SuplEventObject>();
            IsVisible = false;
        }

        #endregion


        /// <summary>
        /// Unrecognised messages fall through the switch and are ignored.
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

        /// <summary>
        /// Each callback is registered before notification for its event type is started.
        /// </summary>
        private void InitEvents()
        {
            Device.Interface.RegisterCallback(Calvalin.MBM.EventType.GetCertificateUnknown, OnCertificateUnknown);
            Device.Interface.StartNotify(Calvalin.MBM.EventType.GetCertificateUnknown);

            Device.Interface.RegisterCallback(Calvalin.MBM.EventType.ProvisioningDocument, OnProvisioningDocumentRecivedEvent);
            Device.Interface.StartNotify(Calvalin.MBM.EventType.ProvisioningDocument);
        }

        private void SyncronizeComponent()
        {
        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// The body is handed to ExecuteOnMainThread, so the device callback that calls this does
        /// not replace CurrentEvent or raise the notifications itself.
        /// </summary>
        public void AddNewEvent(SuplEventObject newEvent)
        {
            Calvalin.Mbm.MbmFramework.Thread.ExecuteOnMainThread(
                () =>
                {
                    // A still-unanswered event is archived with the response "No Response" before
                    // it is replaced. The private variant is used so IsVisible is not switched off
                    // in between.
                    if (CurrentEvent != null)
                        finishCurrentEvent("No Response");

                    CurrentEvent = newEvent;

                    FirePropertyChanged("CurrentEvent");
                    IsVisible = true;
                });
        }

        /// <summary>
        /// Public close path: records the response and hides the prompt. IsVisible is set to false
        /// even when no event is pending.
        /// </summary>
        public void FinishCurrentEvent(string response)
        {
            finishCurrentEvent(response);             
            IsVisible = false;
        }

        /// <summary>
        /// Does nothing when no event is pending. Otherwise the response is stored on the event,
        /// the event moves to the front of the history and CurrentEvent becomes null; only History
        /// is announced, not CurrentEvent.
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
         
        /// <summary>
        /// The three command handlers pass the current event, which may be null;
        /// HandleSuplEventResponse then returns without doing anything.
        /// </summary>
        private void CommandEventNo()
        {
            HandleSuplEventResponse(MbmDialogResult.No, CurrentEvent);
        }

        private void CommandEventYes()
        {
            HandleSuplEventResponse(MbmDialogResult.Yes, CurrentEvent);
        }

        private void CommandEventOk()
        {
            HandleSuplEventResponse(MbmDialogResult.Ok, CurrentEvent);
        }

        /// <summary>
        /// Returns at once for a null event, without closing the notification. The event finished
        /// is always CurrentEvent, while the device reference comes from the passed object.
        /// </summary>
        public void HandleSuplEventResponse(MbmDialogResult messageBoxResult, SuplEventObject suplEventObject)
        {
            if (suplEventObject == null)
            {
                return;
            }

            // For a prompt that expects an answer, the response stored is the enum name of the
            // result, for example "Yes". Notification-only events skip both the history entry and
            // the device call.
            if (!suplEventObject.IsNotification)
            {
                FinishCurrentEvent(messageBoxResult.ToString());

                // Only Yes accepts; No and Ok both report rejection to the device.
                bool isYes = (messageBoxResult == MbmDialogResult.Yes);
                Device.Interface.VerifyUnknownCertificate(suplEventObject.Reference, isYes);
            }

            // Reached for every non-null event, whether it is a notification or not.
            UserState.CloseShowNotify();
        }

        internal void OnCertificateUnknown(object sender, MBM.CertificateUnknownEventArgs e)
        {
            MbmFramework.Debug.Log(Severity.Debug, "OnCertificateUnknown recived");
            // Only SUPL requests create a pending prompt; for other app ids just the two model
            // events below are fired.
            if(e.AppId == MBM.CertificateUnknownAppIdType.SUPL)
            {
                string message = Message.SuplServerNotCertified;
                MessageBoxButton mode = MessageBoxButton.YesNo;

                // mode is fixed to YesNo, so IsYesNoMode is always true, and IsNotification is
                // false, which makes the answer go to VerifyUnknownCertificate.
                AddNewEvent(new SuplEventObject { Text = message, IsNotification=false, Reference = e.MessageID, IsYesNoMode = mode == MessageBoxButton.YesNo });
                UserState.ShowNotify = true;
                FirePropertyChanged("ShowNotify");
            }

            // Fired for every app id, including those that did not create an event.
            FireModelEvent("OnCertificateUnknown");
            FireModelEvent("OpenGUI");
        }

        /// <summary>
        /// Asks the user inside the callback and answers the device with the document's MessageID.
        /// </summary>
        internal void OnProvisioningDocumentRecivedEvent(object sender, MBM.ProvisioningDocumentRecivedEventArgs e)
        {
            MbmFramework.Debug.Log(Severity.Debug, "OnProvisioningDocumentRecivedEvent recived");
            string pin = String.Empty;
            bool acceptPGradeTwo = false;
            Calvalin.Mbm.Message.Message baseMessage = Message;
            // With a PIN request, acceptance means the user entered a non-empty PIN and an empty
            // result rejects. The returned PIN must not be null, because Equals is called on it.
            if (e.IsPinRequested)
            {
                pin = MbmPresentation.UserMessage.ShowPinRequest(baseMessage.ProvisioningMessage, baseMessage.ProvisioningMessageTitle);
                acceptPGradeTwo = !pin.Equals(string.Empty);
            }
            else
            {
                // Without a PIN request the PIN stays empty and only a Yes answer accepts.
                MbmDialogResult result = MbmPresentation.UserMessage.Show(baseMessage.ProvisioningMessage, baseMessage.ProvisioningMessageTitle, MbmMessageBoxButton.YesNo, MbmMessageBoxImage.Question);
                acceptPGradeTwo = (result == MbmDialogResult.Yes);
            }
            Device.Interface.VerifyProvisioningDocument(e.MessageID, acceptPGradeTwo, pin);
        }

        protected override bool mCanExecute
        {
            get { return true; }
        }

        /// <summary>
        /// Both lookups go through the factory on each access instead of being held in fields.
        /// </summary>
        private IPositioningUserState UserState
        {
            get { return ModelComponentFactory.GetInstance<IPositioningUserState>(); }
        }

        private IDeviceComponent Device
        {
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }

        public Calvalin.Mbm.Customization.GPSCustomization Customization
        {
            get { return Calvalin.Mbm.MbmPresentation.Customization.Positioning; }
        }

        public GpsMessage Message
        {
            get { return Calvalin.Mbm.MbmPresentation.MbmMessage.PositioningMessage; }
        }

        /// <summary>
        /// The setter raises the notification on every assignment, even when the value does not
        /// change.
        /// </summary>
        public bool IsVisible 
        { 
            get
            {
                return m_isVisible;
            }
            set
            {
                m_isVisible = value;
                FirePropertyChanged("IsVisible");
            }
        }
    }
}
