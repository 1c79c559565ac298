/*
 * Turns modem SMS events into stored messages and user notifications. InitializeComponent
 * subscribes handlers for ordinary messages, class-zero messages and delivery reports. An ordinary
 * message is wrapped in an SMSObject, added to and saved through the message store, and then
 * removed from the module's storage. The handler then refreshes the incoming filter and counters,
 * runs the animation and sound if configured, and tells a running message process about it.
 * Class-zero messages are only shown, never stored. Delivery reports attach a timestamp to the
 * matching receiver of an already stored message.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

using Calvalin.Mbm.ModelObject;
using Calvalin.Mbm.MbmProcess;
using Calvalin.MBM;
using WMCoreAPI.Lib;
using System.Media;
using System.Diagnostics;

namespace Calvalin.Mbm.ModelComponent
{
    internal class ReciveMessageComponent : ModelComponentBase, IReciveMessageComponent
    {
        /// <summary>
        /// Win32 PlaySound import; PlayNewSmsSound passes a file path, a zero module handle and the
        /// asynchronous flag.
        /// </summary>
        [DllImport("winmm.dll", SetLastError = true,
                 CallingConvention = CallingConvention.StdCall)]
        public static extern long PlaySound(String lpszName, IntPtr hModule, uint dwFlags);

        private bool mNewSmsFlag;

        private IDeviceComponent Device { get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); } }
        private IMessagingUserState UserState { get { return ModelComponentFactory.GetInstance<IMessagingUserState>(); } }
        private ISmsConfigComponent Configuration { get { return ModelComponentFactory.GetInstance<ISmsConfigComponent>(); } }
        private Message.SmsMessage Message { get { return MbmPresentation.MbmMessage.MessagingMessage; } }

        private ISendMessageComponent SendMessage { get { return ModelComponentFactory.GetInstance<ISendMessageComponent>(); } }
        private IMessageStoreComponent SMSList { get { return ModelComponentFactory.GetInstance<IMessageStoreComponent>(); } }
        private IContactGroups Groups { get { return ModelComponentFactory.GetInstance<IContactGroups>(); } }
        private Calvalin.Mbm.Customization.SMSCustomization Customization { get { return MbmPresentation.Customization.Messaging; } }
        private IPhoneBook PhoneBook { get { return ModelComponentFactory.GetInstance<IPhoneBook>(); } }

        private static ReciveMessageComponent mInstance;

        /// <summary>
        /// Every assignment raises a change notification, even when the value is unchanged, so
        /// bindings see both the true and the false step of the animation.
        /// </summary>
        public bool NewSmsFlag
        {
            get { return mNewSmsFlag; }
            set
            {
                mNewSmsFlag = value;
                FirePropertyChanged("NewSmsFlag");
            }
        }

        /// <summary>
        /// Lazily created on first read; the private constructor means this getter is the only way
        /// to obtain an instance.
        /// </summary>
        public static ReciveMessageComponent Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new ReciveMessageComponent();
                }
                return mInstance;
            }
        }

        private ReciveMessageComponent()
        {
        }

        public override void InitializeComponent()
        {
            InitEvents();
        }

        /// <summary>
        /// For each of the three event types, the handler is registered first and notification is
        /// started after it, so the handler is already attached when notification for that type
        /// begins.
        /// </summary>
        private void InitEvents()
        {
            Device.Interface.RegisterCallback(EventType.EVENT_SMS_RECIVED, new SMSRecivedEventhandler(OnSMSRecivedEvent));
            Device.Interface.StartNotify(EventType.EVENT_SMS_RECIVED);

            Device.Interface.RegisterCallback(EventType.EVENT_SMS_RECIVED_CLASSZERO, new SMSRecivedClassZeroEventhandler(OnSMSRecivedClassZeroEvent));
            Device.Interface.StartNotify(EventType.EVENT_SMS_RECIVED_CLASSZERO);

            Device.Interface.RegisterCallback(EventType.EVENT_SMS_RECIVED_DELIVERY_REPORT, new SMSRecivedDeliveryReportEventhandler(OnSMSRecivedDeliveryReportEvent));
            Device.Interface.StartNotify(EventType.EVENT_SMS_RECIVED_DELIVERY_REPORT);
        }

        private void SyncronizeComponent()
        {
        }

        public override void Dispose()
        {
        }

        protected override bool mCanExecute { get { return true; } }

        protected override void HandleCommandExecute(string message)
        {
            return;
        }

        #region New Sms Animation

        /// <summary>
        /// Animates icon to indicate that new SMS has been recived. Animation is aborted if allready invoked.
        /// </summary>
        public void InvokeNewSmsAnimation()
        {
            // The flag doubles as a busy marker: while one animation holds it true for its 2000
            // ms, further calls do nothing instead of restarting the timer.
            if (!NewSmsFlag)
            {
                MbmFramework.Thread.ExecuteOnNewThread("InvokeNewSmsAnimation", () =>
                {
                    NewSmsFlag = true;
                    System.Threading.Thread.Sleep(2000);
                    NewSmsFlag = false;
                });
            }
        }

        #endregion

        #region New Sms Sound

        /// <summary>
        /// Plays a NewSms sound if defined. Otherwise plays system sound.
        /// </summary>
        public void PlayNewSmsSound()
        {
            MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.DEBUG, "UseCustomSound: {0} SoundPath: {1} File Exists: {2}", Configuration.UseCustomSound, Customization.SMSShowNewSmsSoundPath, System.IO.File.Exists(Configuration.NewSMSSoundPath));
            // The custom file is used only when all three hold: the customization allows a sound
            // path, the user enabled a custom sound, and the configured file exists on disk;
            // otherwise the system beep plays.
            if (Customization.SMSShowNewSmsSoundPath && Configuration.UseCustomSound && System.IO.File.Exists(Configuration.NewSMSSoundPath))
            {
                MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.DEBUG, "Playing custom sound");
                // SND_ASYNC makes the call return at once, so the event handler that calls this
                // method does not wait for playback.
                PlaySound(Configuration.NewSMSSoundPath, IntPtr.Zero, (uint)(Win32.PlaySoundOptions.SND_ASYNC));
            }
            else //Else play system sound
            {
                MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.DEBUG, "Playing system sound");
                SystemSounds.Beep.Play();
            }
        }

        #endregion

        #region Recived SMS

        /// <summary>
        /// Handles an ordinary incoming SMS; a null argument is ignored.
        /// </summary>
        private void OnSMSRecivedEvent(object sender, SMSRecivedEventArgs e)
        {
            if (e == null) { return; }

            SMSObject SMS = ModelObjectFactory.Create<SMSObject>();
            SMS.Init(e.SMS);

            PhoneBookPostObject Post = PhoneBook.GetPost(e.SMS.phoneNumber);

            // The incoming message gets one receiver entry holding the sender's number, marked
            // received-unread, with the phone book post looked up for that number.
            SMSReciverObject SMSReciver = ModelObjectFactory.Create<SMSReciverObject>();
            SMSReciver.PhoneNumber = e.SMS.phoneNumber;
            SMSReciver.SMSStatus = SMSStatus.SMS_STATUS_RECEIVED_UNREAD;
            SMSReciver.PhoneBookPost = Post;
            SMS.Recivers.TheRecivers.Add(SMSReciver);

            SMSList.AddSMS(SMS);
            // The flag becomes true only when UpdateSms returns without throwing; an exception is
            // swallowed and leaves it false, which skips the module deletion and the inter-process
            // notification below.
            bool error = false;
            try
            {
                SMSList.UpdateSms(SMS);
                error = true;
            }
            catch
            {
            }

            // The module copy is deleted only after the store update succeeded, when the message
            // is not marked as saved on the SIM and has a nonzero SIM index.
            if (error && !SMS.IsSMSSavedOnSIM && SMS.SIMIndex!=0)
            {
                int nError = 0;
                // nError receives the device's result code, which is only logged as an Errors
                // value and does not change the flow.
                Device.Interface.DeleteSMS(SMS.SIMIndex,
                                         ref nError);
                MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.DEBUG, "Sms deleted from module. Index: {0} Error: {1}", (object)SMS.SIMIndex, (Errors)nError);
            }
            // The visible list is refiltered only while the incoming tab is selected.
            if (UserState.SelectedMessageTab == (int)Enums.SMSMessageTabs.Incoming)
            {
                SMSList.UpdateFilter(Enums.SMSGuiStatus.SMS_INCOMING);
            }

            if (Configuration.ShowAnimationOnNewSMS)
            {
                InvokeNewSmsAnimation();
            }

            if (Configuration.PlaySoundOnNewSMS)
            {
                PlayNewSmsSound();
            }

            // Counters are updated regardless of whether the store update succeeded.
            SMSList.UpdateCounters(SMSStatus.SMS_STATUS_RECEIVED_UNREAD);

            // Notify the main MBM GUI that there has been a new message so message tab can be updated
            if (error && MbmFramework.Process.IsProcessAlreadyStarted(MbmSystem.MbmProcesses.MbmMessage))
                InterProcessEvent.TriggerSynchronizeSMSNotification(e.SMS.phoneNumber, e.SMS.text, SMS.ID);
        }

        /// <summary>
        /// Class-zero messages are shown only when configured and are never added to the message
        /// store.
        /// </summary>
        private void OnSMSRecivedClassZeroEvent(object sender, SMSRecivedClassZeroEventArgs e)
        {
            if (Configuration.ShowClassZeroSMS)
            {
                SMSObject SMS = ModelObjectFactory.Create<SMSObject>();
                SMS.Text = e.Message;

                SMSReciverObject SMSReciver = ModelObjectFactory.Create<SMSReciverObject>();
                SMSReciver.PhoneNumber = e.PhoneNumber;
                SMSReciver.PhoneBookPost = PhoneBook.GetPost(e.PhoneNumber);

                SMS.Recivers.TheRecivers.Add(SMSReciver);

                // The timestamp is the local time of arrival, because the event supplies only
                // number and text.
                SMS.DateTime = DateTime.Now;

                UserState.ShowClassZeroSMS(SMS);
            }
        }

        #endregion

        #region Recived SMS Delivery Report

        /// <summary>
        /// Looks up the stored message and then its receiver by the same message reference; if
        /// either is missing, the report is ignored.
        /// </summary>
        private void OnSMSRecivedDeliveryReportEvent(object sender, SMSRecivedDeliveryReportEventArgs e)
        {
            SMSObject SMS = SMSList.Find(e.MessageReference);
            if (SMS != null)
            {
                SMSReciverObject reciver = SMS.Recivers.GetReciverByMessageRefernece(e.MessageReference);
                if (reciver != null)
                {
                    // Only a successful delivery status is recorded; any other status leaves the
                    // receiver unchanged and nothing is saved.
                    if (e.Status == MBM.SMSDeliveryStatus.SMS_DELIVERY_SUCCESSFUL)
                    {
                        reciver.DeliveryReport = ModelObjectFactory.Create<DeliveryReportObject>();
                        reciver.DeliveryReport.TimeStamp = e.TimeStamp;

                        SMSList.UpdateSms(SMS);
                    }
                }
            }
        }
        #endregion
    }
}
