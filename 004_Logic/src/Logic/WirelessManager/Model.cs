/*
 * Central model for the wireless manager process: a lazily created singleton that exposes shared
 * presentation settings and model components fetched from ModelComponentFactory, wires their
 * events and device callbacks, and relays them as its own model events. Startup first calls
 * CheckIfTheApplicationShouldStart, which holds a named mutex so that a second instance only asks
 * the first one to show its window. InitializeBackground then runs InitializeComponent, which
 * creates the device interface before any component starts and sets the SMS mode. Incoming SMS,
 * class-zero messages and provisioning documents are handled here, and the SMS paths do nothing
 * while the MBM process is running. Dispose turns the SMS mode off, disposes the components and
 * fires a "Dispose" event.
 */
using System;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.Runtime.InteropServices;

using Calvalin.Mbm.Framework;
using Calvalin.Mbm.ModelComponent;
using Calvalin.Mbm.Threading;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.MbmProcess;
using Calvalin.Mbm.MbmSystem;
using Calvalin.Mbm.Presentation;
using Calvalin.Mbm.Customization;
using Calvalin.MBM;

namespace Calvalin.Mbm.Model
{
    internal class WirelessManagerModel : ModelBase, IWirelessManagerModel
    {
        /// <summary>
        /// Set on the first read of Instance; the check-then-create in the getter takes no lock.
        /// </summary>
        private static WirelessManagerModel mInstance;

        public Modem.Style.ModemStyle Style
        {
            get
            {
                return MbmPresentation.MbmStyle.ModemStyle;
            }
        }

        public Message.WMMessage Message
        {
            get
            {
                return MbmPresentation.MbmMessage.ModemMessage;
            }
        }

        public IWMCustomization Customization
        {
            get
            {
                return MbmPresentation.Customization.Modem;
            }
        }

        /// <summary>
        /// The component properties keep no field of their own; every read goes through
        /// ModelComponentFactory.GetInstance for the interface type.
        /// </summary>
        public IDeviceComponent Device
        {
            get
            {
                return ModelComponentFactory.GetInstance<IDeviceComponent>();
            }
        }

        public ISimComponent SIM
        {
            get
            {
                return ModelComponentFactory.GetInstance<ISimComponent>();
            }
        }

        public IConnectionComponent Connection
        {
            get
            {
                return ModelComponentFactory.GetInstance<IConnectionComponent>();
            }
        }

        public IFrequencyBandComponent FrequencyBand
        {
            get
            {
                return ModelComponentFactory.GetInstance<IFrequencyBandComponent>();
            }
        }

        public ISystemComponent MbmSystem
        {
            get
            {
                return ModelComponentFactory.GetInstance<ISystemComponent>();
            }
        }

        public IModemUserStateComponent UserState
        {
            get
            {
                return ModelComponentFactory.GetInstance<IModemUserStateComponent>();
            }
        }

        public INetworkSelection Network
        {
            get
            {
                return ModelComponentFactory.GetInstance<INetworkSelection>();
            }
        }

        public IProfileComponent Profile
        {
            get
            {
                return ModelComponentFactory.GetInstance<IProfileComponent>();
            }
        }

        public ISimToolkitComponent SimToolkit
        {
            get
            {
                return ModelComponentFactory.GetInstance<ISimToolkitComponent>();
            }
        }

        public IHpCaslComponent CaslComponent
        {
            get
            {
                return ModelComponentFactory.GetInstance<IHpCaslComponent>();
            }
        }

        public IActivationReminderComponent ActivationReminder
        {
            get
            {
                return ModelComponentFactory.GetInstance<IActivationReminderComponent>();
            }
        }

        public ISmsNotificationComponent SmsNotification
        {
            get
            {
                return ModelComponentFactory.GetInstance<ISmsNotificationComponent>();
            }
        }

        /// <summary>
        /// Protected, so callers obtain the model through Instance; the inter-process event object
        /// is created here so that InitializeComponent can start its listeners and Dispose can
        /// release it.
        /// </summary>
        protected WirelessManagerModel()
        {
            mProcessEvent = new InterProcessEvent();
        }

        public static WirelessManagerModel Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new WirelessManagerModel();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Returns early once IsDisposed is set. Presentation is disposed first. The SMS mode is
        /// turned off only when the MBM process is not running, and it is left as it is otherwise.
        /// </summary>
        public override void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }
            
            MbmPresentation.Dispose();

            if (!MbmFramework.Process.IsProcessAlreadyStarted(MbmProcesses.MBM))
            {
                // While the network list is still updating, the SMS-mode call runs on a new thread
                // instead of on the disposing thread.
                if (Network.IsUpdatingNetworkList)
                {
                    MbmFramework.Thread.ExecuteOnNewThread("SetSmsModeOff", () =>
                    {
                        Device.Interface.SetSMSMode(SMSMode.SMS_MODE_OFF);
                    });
                }
                else
                {
                    Device.Interface.SetSMSMode(SMSMode.SMS_MODE_OFF);
                }                
            }

            UnregisterEvents();

            mProcessEvent.Dispose();
            SimToolkit.Dispose();
            CaslComponent.Dispose();
            UserState.Dispose();
            MbmSystem.Dispose();
            FrequencyBand.Dispose();
            SIM.Dispose();
            Connection.Dispose();
            Device.Dispose();
            Profile.Dispose();
            Network.Dispose();
            SmsNotification.Dispose();

            // Subscribers receive "Dispose" before the flags change, so IsInitialized still reads
            // true during the event.
            FireModelEvent("Dispose");
            IsInitialized = false;
            IsDisposed = true;            

            MbmFramework.Debug.Log(Severity.INFO, "WirelessManagerModel Disposed");
        }

        private void UnregisterEvents()
        {                            
        }

        /// <summary>
        /// Returns at once if already initialized. The device interface must exist before callbacks
        /// are registered or SetSMSMode is called. The profile handlers are attached before
        /// Profile.InitializeComponent, so events raised while it starts are relayed. initEvents
        /// runs after Network initializes and before SimToolkit, and IsInitialized is set only
        /// after the inter-process listeners have started.
        /// </summary>
        internal void InitializeComponent()
        {
            if (IsInitialized)
            {
                return;
            }
            
            Device.InitializeInterface();
            Profile.ModelEvent+=new ModelEventHandler(OnProfilesModelEvent);
            Device.Interface.RegisterCallback(EventType.EVENT_PROFILE_STATUS_CHANGED, new ProfileStatusChangedEventhandler(OnProfileChangedEvent));
            Device.Interface.StartNotify(EventType.EVENT_PROFILE_STATUS_CHANGED);
            ActivationReminder.ModelEvent += new ModelEventHandler(OnActivationReminderModelEvent);
            SmsNotification.ModelEvent += new ModelEventHandler(OnSmsNotificationModelEvent);

            Device.InitializeComponent();
            Device.Interface.SetSMSMode(SMSMode.SMS_MODE_CMT_AND_CBM_IND);
            Profile.InitializeComponent();   
            Connection.InitializeComponent();   
            SIM.InitializeComponent();  
            FrequencyBand.InitializeComponent();
            MbmSystem.InitializeComponent();       
            UserState.InitializeComponent();
            Network.InitializeComponent();
            initEvents();
            SimToolkit.InitializeComponent();
            CaslComponent.InitializeComponent();
            ActivationReminder.InitializeComponent();
            SmsNotification.InitializeComponent();
            
            mProcessEvent.StartListenForShowGui();
            mProcessEvent.StartListenForShowNotifyBalloon();
            
            IsInitialized = true;  
        }

        

        /// <summary>
        /// Subscribes the relays to component and inter-process listener events, then for each
        /// device event type registers the callback before calling StartNotify for it. There is no
        /// guard here, so a second call would attach every handler twice.
        /// </summary>
        private void initEvents()
        {   
            Device.ModuleStateUpdated += new Modem.ModuleStateUpdatedEventHandler(OnDeviceModuleStateUpdated);
            SIM.ModelEvent += new ModelEventHandler(OnSIMModelEvent);
            Connection.ModelEvent += new ModelEventHandler(OnConnectionModelEvent);           
            UserState.ModelEvent += new ModelEventHandler(OnUserStateModelEvent);   
            mProcessEvent.ShowWmMainWindow += new InterProcessEvent.ShowGUIEventHandler(OnRegListenerShowGUI);            
            mProcessEvent.SynchronizeSmsNotification += new InterProcessEvent.SynchronizeSmsNotificationEventHandler(OnRegListenerSynchronizeSmsNotification);
            Device.Interface.RegisterCallback(EventType.EVENT_SMS_RECIVED, new SMSRecivedEventhandler(OnSMSRecivedEvent));
            Device.Interface.StartNotify(EventType.EVENT_SMS_RECIVED);          
            Device.Interface.RegisterCallback(EventType.EVENT_SMS_RECIVED_CLASS_ZERO, new SMSRecivedClassZeroEventhandler(OnSMSRecivedClassZeroEvent));
            Device.Interface.StartNotify(EventType.EVENT_SMS_RECIVED_CLASS_ZERO);       
            Device.Interface.RegisterCallback(EventType.EVENT_PROVISIONING_DOCUMENT_RECEIVED, new ProvisioningDocumentRecivedEventhandler(OnProvisioningDocumentRecivedEvent));
            Device.Interface.StartNotify(EventType.EVENT_PROVISIONING_DOCUMENT_RECEIVED);
        }        

        private void OnSMSRecivedEvent(object sender, SMSRecivedEventArgs e)
        {
            // Handle the scenario when both WMCore and MBM application is running
            if (MbmFramework.Process.IsProcessAlreadyStarted(MbmProcesses.MBM))
            {
                return;
            }

            // Stays -1 if the insert throws, and listeners then receive id -1 for a message that
            // was not stored.
            int id = -1;
      
            Calvalin.Mbm.ModelObject.SMSObject sms = new Calvalin.Mbm.ModelObject.SMSObject();            
            sms.Init(e.SMS);
            sms.Recivers.TheRecivers.Add(new Calvalin.Mbm.ModelObject.SMSReciverObject()
            {
                PhoneNumber = e.SMS.phoneNumber,
                SMSStatus = SMSStatus.SMS_STATUS_NONE,
                PhoneBookPost = null
            }
            );
            
            // Insert failures are swallowed; this flag keeps the SIM copy whenever the message
            // could not be saved locally.
            bool isInitSaved = false;
            try
            {
                id = Calvalin.Mbm.DataAccess.SmsXmlDataSource.InsertNewSms(sms);
                isInitSaved = true;
            }
            catch { }

            // if not store and is stored at SIMIndex
            if (isInitSaved && !sms.IsSMSSavedOnSIM &&
                sms.SIMIndex != 0)
            {
                // DeleteSMS writes a device error code into this variable, and nothing reads it
                // afterwards.
                int error = 0;
                Device.Interface.DeleteSMS(sms.SIMIndex, ref error);
            }

            if (e != null)
            {
                OnRegListenerSynchronizeSmsNotification(e.SMS.phoneNumber, e.SMS.text, id);
            }           
        }

        /// <summary>
        /// Class-zero messages are never stored. When the configuration allows display, an
        /// SMSObject carrying the sender's phone-book name is built on the main thread. It is
        /// stamped with the local receive time and sent with a ShowClassZeroSms model event.
        /// </summary>
        private void OnSMSRecivedClassZeroEvent(object sender, SMSRecivedClassZeroEventArgs e)
        {
            // Handle the scenario when both WMCore and MBM application is running
            if (MbmFramework.Process.IsProcessAlreadyStarted(MbmProcesses.MBM))
            {
                return;
            }

            if (!ShouldClassZeroMessagesBeDisplayed())
            {
                return;
            }

            MbmFramework.Thread.ExecuteOnMainThread(() =>
            {
                Calvalin.Mbm.ModelObject.SMSObject sms = new Calvalin.Mbm.ModelObject.SMSObject();
                sms.Text = e.Message;        
                sms.Recivers.TheRecivers.Add(new Calvalin.Mbm.ModelObject.SMSReciverObject()
                {
                    PhoneNumber = e.PhoneNumber,
                    PhoneBookPost = new Calvalin.Mbm.ModelObject.PhoneBookPostObject()
                    {
                        Name = Calvalin.Mbm.DataAccess.DataSourceFactory.PhoneBookXmlData.GetPhoneBookNameFromNumber(e.PhoneNumber),
                        MobileNumber = e.PhoneNumber
                    }
                }
                );

                sms.DateTime = DateTime.Now;
                FireModelEvent("ShowClassZeroSms", sms);
            });
        }

        /// <summary>
        /// Reads the SMS configuration file on every call. A missing ShowClassZeroSMS key means
        /// false, and a value that is neither "true" nor "false" (case-insensitive) makes
        /// bool.Parse throw.
        /// </summary>
        private bool ShouldClassZeroMessagesBeDisplayed()
        {
            var tmpXmlDoc = new Calvalin.Mbm.Settings.SmsConfigurationXmlDataSource();
            var smsFlashDisplayConfig = tmpXmlDoc.ReadConfiguration();

            bool showClassZeroSms = smsFlashDisplayConfig.Keys.Contains("ShowClassZeroSMS")
                ? bool.Parse(smsFlashDisplayConfig["ShowClassZeroSMS"])
                : false;

            return showClassZeroSms;
        }

        /// <summary>
        /// Called by the inter-process listener when another instance asks for the window; the
        /// model event is marshalled to the main thread.
        /// </summary>
        private void OnRegListenerShowGUI()
        {            
            MbmFramework.Thread.ExecuteOnMainThread(()=>{FireModelEvent("ShowGUI");});
        }

        /// <summary>
        /// Also called directly from OnSMSRecivedEvent, so id can be -1 when storing failed.
        /// </summary>
        private void OnRegListenerSynchronizeSmsNotification(string phoneNumber, string text, int id)
        {
            FireModelEvent("SynchronizeSmsNotification", new SMSReceivedObject{ phoneNumber = phoneNumber, id = id, message = text });
        }

        /// <summary>
        /// Asks the user whether to accept a provisioning document and always reports the answer to
        /// the device. When a PIN is requested, an empty PIN counts as a rejection and the empty
        /// string is still passed on. Otherwise only a Yes answer accepts.
        /// </summary>
        private void OnProvisioningDocumentRecivedEvent(object sender, ProvisioningDocumentRecivedEventArgs e)
        {
            string pin = string.Empty;
            bool accepted = false;

            if (e.IsPinRequested)
            {
                pin = MbmPresentation.UserMessage.ShowPinRequest(Message.ProvisioningMessage, Message.ProvisioningMessageTitle);
                accepted = !pin.Equals(string.Empty);
            }
            else
            {
                MbmDialogResult dr = MbmPresentation.UserMessage.Show(Message.ProvisioningMessage, Message.ProvisioningMessageTitle,
                                                                       MbmMessageBoxButton.YesNo, MbmMessageBoxImage.Question);
                accepted = dr == MbmDialogResult.Yes;
            }

            Device.Interface.VerifyProvisioningDocument(e.MessageID, accepted, pin);
        }

        /// <summary>
        /// Both transition checks run on every update. Moving into a communicating state sets the
        /// SMS mode again, and losing contact closes the message boxes tied to
        /// ModuleNotCommunicating.
        /// </summary>
        private void OnDeviceModuleStateUpdated(object sender, Modem.ModuleStateUpdatedEventArgs e)
        {
            if (Device.IsModuleStateFromNotCommunicatingToCommunicating(e.NewValue, e.OldValue))
            {
                SyncronizeComponent();
            }

            if (Device.IsModuleStateFromCommunicatingToNoContact(e.NewValue, e.OldValue))
            {
                MbmPresentation.UserMessage.CloseMessageBoxes(Enums.CloseMessageBoxOnEvent.ModuleNotCommunicating);
            }
        }        

        /// <summary>
        /// Applies the same SMS mode that InitializeComponent sets, once the module is
        /// communicating again.
        /// </summary>
        private void SyncronizeComponent()
        {
            Device.Interface.SetSMSMode(SMSMode.SMS_MODE_CMT_AND_CBM_IND);
        }
       
        /// <summary>
        /// On "ImsiUpdated" the custom profiles are rebuilt from the new IMSI. Unless profile 0 is
        /// already current, manual choice is cleared and profile 0 is selected.
        /// "CloseAllDialogWindows" is forwarded and resets the selected GUI tab to 0.
        /// </summary>
        private void OnSIMModelEvent(object sender, ModelEventArgs e)
        {
            if (e.Message.Equals("ImsiUpdated"))
            {
                String imsi = e.Param as String;
                Profile.UpdateCustomProfilesFromConnectionProfiles(imsi);

                if (Profile.CurrentProfile.ID != 0)
                {
                    Profile.ChoseProfileManual = false;
                    // The created object serves only to supply ID 0 to SetProfile.
                    var customProfile = Calvalin.Mbm.ModelObject.ModelObjectFactory.Create<Calvalin.Mbm.ModelObject.CustomProfile>();
                    customProfile.ID = 0;
                    Profile.SetProfile(customProfile.ID);
                }
            }

            if (e.Message.Equals("CloseAllDialogWindows"))
            {
                FireModelEvent("CloseAllDialogWindows");
                UserState.SelectedGUITab = 0;
            }
        }

        /// <summary>
        /// Forwards only the message text, so the sender and parameter of profile events are
        /// dropped.
        /// </summary>
        private void OnProfilesModelEvent(object sender, ModelEventArgs e)
        {
            FireModelEvent(e.Message);
        }

        /// <summary>
        /// Only the multiple-profiles status is acted on; every other status is ignored.
        /// </summary>
        private void OnProfileChangedEvent(object sender, Calvalin.MBM.ProfileStatusChangedEventArgs e)
        {
            if (e.ProfileStatus == ProfileStatus.PROFILE_STATUS_MULTIPLE_PROFILES_FOUND)
            {
                Profile.FireMultipleProfileFound(sender, e);
            }
        }

        /// <summary>
        /// This relay and the three below pass sender and arguments on unchanged.
        /// </summary>
        private void OnUserStateModelEvent(object sender, ModelEventArgs e)
        {
            FireModelEvent(sender, e);
        }

        private void OnConnectionModelEvent(object sender, ModelEventArgs e)
        {
            FireModelEvent(sender, e);
        }
        
        private void OnActivationReminderModelEvent(object sender, ModelEventArgs e)
        {
            FireModelEvent(sender, e);
        }

        private void OnSmsNotificationModelEvent(object sender, ModelEventArgs e)
        {
            FireModelEvent(sender, e);
        }

        private InterProcessEvent mProcessEvent;

        /// <summary>
        /// Keeps the mutex from CheckIfTheApplicationShouldStart referenced until PostRun frees the
        /// handle, so garbage collection cannot release the named mutex while the application runs.
        /// </summary>
        private GCHandle handle;
        /// <summary>
        /// Creates or opens the named mutex. If it already existed, the running instance is asked
        /// to show its main window, any failure of that request is ignored, and false tells the
        /// caller not to start. The handle is allocated in both outcomes.
        /// </summary>
        public override bool CheckIfTheApplicationShouldStart()
        {
            bool owned = true;
            bool createdNew;
            Mutex m = new Mutex(owned, "WirelessManagerMutex", out createdNew);
            handle = GCHandle.Alloc(m);
            if (!createdNew || !owned)
            {
                MbmFramework.Debug.Log(Severity.INFO, "WirelessManager Already Started");
                try
                {
                    InterProcessEvent.TriggerShowWmMainWindow();
                }
                catch
                { }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Must come after CheckIfTheApplicationShouldStart, because freeing a GCHandle that was
        /// never allocated throws.
        /// </summary>
        public override void PostRun()
        {
            handle.Free();
        }

        /// <summary>
        /// Background initialization is InitializeComponent alone; a repeated call returns at once.
        /// </summary>
        public override void InitializeBackground()
        {
            InitializeComponent();   
        }
    }
}
