/*
 * Keeps a queue of notifications for received SMS that are not yet acknowledged, and moves new
 * messages from the modem into the SMS store on disk. A synchronization copies unseen module
 * messages to disk, deletes some of them from the module, and rebuilds the queue from the disk
 * store. It runs at initialization, when IsModuleStateFromLockedToUnlocked reports the state
 * change, and on every HasUnacknowledgedSMS call. The head of the queue is the message on show.
 * Closing it, or its fade-out finishing, acknowledges it and moves to the next, and an empty queue
 * raises CloseSmsNotification. m_lock guards queue changes and m_moduleLock the module read;
 * synchronization takes them in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.DataAccess;
using Calvalin.Mbm.Debug;
using Calvalin.MBM;
using Calvalin.Mbm.MbmSystem;
using Calvalin.Mbm.Modem;
using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.ModelComponent
{

    internal class SmsNotificationComponent : ModelComponentBase, ISmsNotificationComponent
    {
        private ISmsXmlDataSource SmsListOnDisk
        {
            get { return DataSourceFactory.SmsXmlDataSource; }
        }

        private IWMCustomization Customization
        {
            get { return Calvalin.Mbm.MbmPresentation.Customization.Modem; }
        }

        /// <summary>
        /// The head is the current Message. It leaves the queue only through the close handlers or
        /// when a rebuild clears the queue.
        /// </summary>
        private Queue<SmsNotificationMessage> mQueue = new Queue<SmsNotificationMessage>();
        private object m_lock = new object();
        private object m_moduleLock = new object();
        /// <summary>
        /// While false, synchronization is skipped entirely, so the module and disk are not read
        /// and the queue keeps its contents.
        /// </summary>
        private bool m_enabled = true;

        private IDeviceComponent Device
        {
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }

        /// <summary>
        /// IsEnabled is raised only when the value actually changes.
        /// </summary>
        private bool Enabled
        {
            get { return m_enabled; }
            set
            {
                if (value != m_enabled)
                {
                    m_enabled = value;
                    MbmFramework.Debug.Log(Severity.Debug, "IsEnabled: {0}", m_enabled);
                    FirePropertyChanged("IsEnabled");
                }
            }
        }

        /// <summary>
        /// These two properties pass through to the head message; with an empty queue they read
        /// false and writes are ignored.
        /// </summary>
        public bool CurrentMessageFadeOutComplete
        {
            get
            {
                if (Message == null) return false;
                return Message.IsFadeOutCompleted;
            }
            set
            {
                if (Message != null)
                {
                    Message.IsFadeOutCompleted = value;
                }
            }
        }

        public bool CurrentMessageIsTimerActive
        {
            get
            {
                if (Message == null) return false;
                return Message.IsTimerActive;
            }
            set
            {
                if (Message != null)
                {
                    Message.IsTimerActive = value;
                }
            }
        }

        public SmsNotificationMessage Message
        {
            get
            {
                if (mQueue.Count > 0)
                {
                    return mQueue.Peek();
                }

                return null;
            }
        }


        public int NumberOfMessages
        {
            get { return mQueue.Count; }
        }

        private static SmsNotificationComponent mInstance;
        public static SmsNotificationComponent Instance
        {
            get
            {
                if (mInstance == null)
                    mInstance = new SmsNotificationComponent();

                return mInstance;
            }
        }

        protected SmsNotificationComponent()
        {
        }

        /// <summary>
        /// The sync runs before the state handler is attached. An empty queue has already raised
        /// CloseSmsNotification inside the sync, so SynchronizeSmsNotification is raised only when
        /// messages wait.
        /// </summary>
        public override void InitializeComponent()
        {
            SyncronizeComponent();
            InitEvents();
            if (mQueue.Count > 0)
                FireModelEvent(CommandConstants.SynchronizeSmsNotification);
        }

        /// <summary>
        /// The module is read and copied to disk before the queue is rebuilt from disk, so new
        /// messages appear in the same pass. The notifications are raised every pass because the
        /// rebuild replaces the head even when the count stays the same.
        /// </summary>
        private void SyncronizeComponent()
        {
            lock (m_lock)
            {
                if (Enabled)
                {
                    CheckModuleForNewSMS();
                    FillMessageQueue();
                    if (mQueue.Count == 0)
                    {
                        FireModelEvent(CommandConstants.CloseSmsNotification);
                    }
                    FirePropertyChanged("Message");
                    FirePropertyChanged("NumberOfMessages");
                    FirePropertyChanged("CurrentMessageFadeOutComplete");
                    FirePropertyChanged("CurrentMessageIsTimerActive");
                }
            }
        }

        private void InitEvents()
        {
            Device.ModuleStateUpdated += OnModuleStateUpdated;
        }

        private void OnModuleStateUpdated(object sender, ModuleStateUpdatedEventArgs e)
        {
            if (Device.IsModuleStateFromLockedToUnlocked(e.NewValue, e.OldValue))
            {
                SyncronizeComponent();
            }
        }

        /// <summary>
        /// Only the fade-out of the message currently at the head closes it; other senders are
        /// ignored.
        /// </summary>
        private void OnFadeOutCompleted(object sender, EventArgs e)
        {
            var smsNotition = sender as SmsNotificationMessage;
            if (smsNotition != null)
            {
                if (smsNotition == Message)
                {
                    HandleCloseMessage();
                }
            }
        }

        protected override bool mCanExecute
        {
            get { return true; }
        }

        /// <summary>
        /// Unrecognized messages are logged as errors and otherwise ignored.
        /// </summary>
        protected override void HandleCommandExecute(string message)
        {
            switch (message)
            {
                case CommandConstants.CloseSmsNotification:
                    HandleCloseSmsNotification();
                    break;
                case CommandConstants.CloseMessage:
                    HandleCloseMessage();
                    break;
                default:
                    MbmFramework.Debug.Log(Severity.Error, "No handler found: {0}", message);
                    break;
            }
        }

        /// <summary>
        /// Acknowledges and removes only the head, so the next message becomes Message; nothing
        /// happens on an empty queue.
        /// </summary>
        private void HandleCloseMessage()
        {
            lock (m_lock)
            {

                if (mQueue.Count > 0)
                {
                    var sms = mQueue.Dequeue();
                    sms.Acknowledge();
                    sms.DisableTimer();

                    if (mQueue.Count == 0)
                        FireModelEvent(CommandConstants.CloseSmsNotification);

                    FirePropertyChanged("Message");
                    FirePropertyChanged("NumberOfMessages");
                    FirePropertyChanged("CurrentMessageFadeOutComplete");
                    FirePropertyChanged("CurrentMessageIsTimerActive");
                }
            }
        }


        /// <summary>
        /// Acknowledges every queued message and then raises CloseSmsNotification, even when the
        /// queue was already empty; no property notifications are raised here.
        /// </summary>
        private void HandleCloseSmsNotification()
        {
            lock (m_lock)
            {

                while (mQueue.Count > 0)
                {
                    var sms = mQueue.Dequeue();
                    sms.Acknowledge();
                    sms.DisableTimer();
                }
                FireModelEvent(CommandConstants.CloseSmsNotification);
            }
        }

        public override void Dispose()
        {
            MbmFramework.Debug.Log(Severity.Debug, "SmsNotificationComponent disposed");
        }

        /// <summary>
        /// Runs a full synchronization first, so it may read the module and write to disk. When
        /// disabled, it reports on the queue as it stands.
        /// </summary>
        public bool HasUnacknowledgedSMS()
        {
            SyncronizeComponent();

            return mQueue.Count > 0;
        }

        /// <summary>
        /// Re-enabling restarts the current message's timer; the queue itself is not rebuilt until
        /// the next synchronization.
        /// </summary>
        public void Enable()
        {
            Enabled = true;
            if (Message != null)
            {
                Message.RestartTimer();
            }
        }

        public void Disable()
        {
            Enabled = false;
            if (Message != null)
            {
                Message.DisableTimer();
            }
        }

        public bool IsEnabled()
        {
            return Enabled;
        }

        /// <summary>
        /// Skipped while the SmsReceived process is reported as started, and the queue is then
        /// rebuilt from disk alone. Each module message is stored when no disk entry's
        /// IsMessageStoredOnSim returns true for it. The GetSMSList error code is only logged.
        /// </summary>
        private void CheckModuleForNewSMS()
        {
            lock (m_moduleLock)
            {
                if (!MbmFramework.Process.IsProcessAlreadyStarted(MbmProcesses.SmsReceived))
                {
                    int error = 0;
                    List<SMSContent> smsModule = Device.Interface.GetSMSList(ref error);

                    MbmFramework.Debug.Log(Severity.Debug, "Retreived {0} sms from the module. Error: {1}", smsModule.Count, (Errors)error);


                    List<SMSObject> smsDisk = SmsListOnDisk.GetSmsOnDisk();

                    foreach (SMSContent sms in smsModule)
                    {
                        var list = smsDisk.Where(s => s.IsMessageStoredOnSim(sms));
                        if (list.Count() == 0)
                        {
                            StoreSMSToDisk(sms);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves the message with one receiver entry holding its phone number and the status
        /// CommandPerformedSuccessfully.
        /// </summary>
        private void StoreSMSToDisk(SMSContent sms)
        {
            SMSObject smsObject = ModelObjectFactory.Create<SMSObject>();
            smsObject.Init(sms);

            SMSReciverObject smsReciver = ModelObjectFactory.Create<SMSReciverObject>();
            smsReciver.PhoneNumber = sms.phoneNumber;
            smsReciver.SMSStatus = SMSStatus.CommandPerformedSuccessfully;
            smsReciver.PhoneBookPost = null; // Not supported on GUI.

            smsObject.Recivers.TheRecivers.Add(smsReciver);

            SmsListOnDisk.InsertSms(smsObject);

            // This condition reduces to: not on the SIM, or on the SIM with status
            // CommandPerformedSuccessfully. Any other SIM message stays on the module.
            if (!sms.isOnSIM || (sms.isOnSIM && sms.smsStatus == SMSStatus.CommandPerformedSuccessfully))
            {
                int error = 0;

                Device.Interface.DeleteSMS(sms.index, ref error);
                MbmFramework.Debug.Log(Severity.Debug, "Sms deleted from module. Index: {0} Error: {1}", sms.index, (Errors)error);

                // After the delete, the disk copy is cleared of its SIM flag and index and saved,
                // so it no longer refers to the removed slot.
                if (smsObject.IsSMSSavedOnSIM || smsObject.SIMIndex != 0)
                {
                    smsObject.IsSMSSavedOnSIM = false;
                    smsObject.SIMIndex = 0;

                    SmsListOnDisk.UpdateSms(smsObject);
                }
            }
        }

        /// <summary>
        /// Rebuilds from scratch. Messages with status CommandPerformedSuccessfully that are not
        /// yet acknowledged are queued in the order the disk store returns them. Each gets the
        /// configured timeout and the fade-out handler.
        /// </summary>
        private void FillMessageQueue()
        {
            List<SMSObject> listOnDisk = SmsListOnDisk.GetSmsOnDisk();
            mQueue.Clear();

            foreach (SMSObject sms in listOnDisk)
            {
                if (sms.SMSStatus == SMSStatus.CommandPerformedSuccessfully && !sms.IsAcknowledged)
                {
                    SmsNotificationMessage message = new SmsNotificationMessage(sms, Customization.SMSNotificationTimeout);
                    message.FadeOutCompleted += OnFadeOutCompleted;
                    mQueue.Enqueue(message);
                }
            }
            MbmFramework.Debug.Log(Severity.Debug, "{0} messages in SMS Notification queue", mQueue.Count);
        }
    }
}
