using System;
using System.Collections.Generic;
using System.Linq;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.MbmProcess;
using Calvalin.Mbm.MbmSystem;
using Calvalin.Mbm.Messaging.Style;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Modem;
using Calvalin.Mbm.ModelComponent;
using Calvalin.Mbm.ModelObject;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Enums;

namespace Calvalin.Mbm.Model
{
    /// <summary>
    /// Class that collects all the components that is used by the SMS Utility
    /// </summary>
    internal class MessagingModel : ModelBase, IMessagingModel
    {
        #region Private Data Member

        /// <summary>
        /// Event used to receive show message requests from other processes
        /// </summary>
        private InterProcessEvent mProcessEvent;

        /// <summary>
        /// Single instance handed out by Instance.
        /// </summary>
        private static MessagingModel mInstance;

        #endregion

        #region Internal Properties
        /// <summary>
        /// Determines if the SMS service can be activated
        /// </summary>
        private bool CanModuleSendSMS
        {
            // Relies on the order of ModuleState values: every state at or after Aquired counts as
            // able to send.
            get { return Device.ModuleState >= ModuleState.Aquired; }
        }

        /// <summary>
        /// Gets the style of the SMS Utility
        /// </summary>
        public MessagingStyle Style
        {
            get { return MbmPresentation.MbmStyle.MessagingStyle; }
        }

        /// <summary>
        /// Gets the current language of the SMS Utility
        /// </summary>
        public SmsMessage Message
        {
            get { return MbmPresentation.MbmMessage.MessagingMessage; }
        }

        /// <summary>
        /// Gets the SMS Utility customization class
        /// </summary>
        public SMSCustomization Customization
        {
            get { return MbmPresentation.Customization.Messaging; }
        }

        /// <summary>
        /// Gets the device
        /// </summary>
        public IDeviceComponent Device
        {
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }

        /// <summary>
        /// Gets the SIM Card
        /// </summary>
        public ISimComponent SIM
        {
            get { return ModelComponentFactory.GetInstance<ISimComponent>(); }
        }

        /// <summary>
        /// Query the system
        /// </summary>
        public ISystemComponent MbmSystem
        {
            get { return ModelComponentFactory.GetInstance<ISystemComponent>(); }
        }

        /// <summary>
        /// Gets the Phonebook
        /// </summary>
        public IPhoneBook PhoneBook
        {
            get { return ModelComponentFactory.GetInstance<IPhoneBook>(); }
        }

        /// <summary>
        /// Gets the SMS List
        /// </summary>
        public IMessageStoreComponent SMSList
        {
            get { return ModelComponentFactory.GetInstance<IMessageStoreComponent>(); }
        }

        /// <summary>
        /// Gets the Sms Configuration
        /// </summary>
        public ISmsConfigComponent Configuration
        {
            get { return ModelComponentFactory.GetInstance<ISmsConfigComponent>(); }
        }

        /// <summary>
        /// Gets the search manager
        /// </summary>
        public ISearchManager SearchManager
        {
            get { return ModelComponentFactory.GetInstance<ISearchManager>(); }
        }

        /// <summary>
        /// Gets the Groups
        /// </summary>
        public IContactGroups Groups
        {
            get { return ModelComponentFactory.GetInstance<IContactGroups>(); }
        }

        /// <summary>
        /// Gets the Send Messages
        /// </summary>
        public ISendMessageComponent SendMessage
        {
            get { return ModelComponentFactory.GetInstance<ISendMessageComponent>(); }
        }

        /// <summary>
        /// Gets the Edit Message
        /// </summary>
        public IEditMessageComponent EditMessage
        {
            get { return ModelComponentFactory.GetInstance<IEditMessageComponent>(); }
        }

        /// <summary>
        /// Gets the Recive Messages
        /// </summary>
        public IReciveMessageComponent ReciveMessage
        {
            get { return ModelComponentFactory.GetInstance<IReciveMessageComponent>(); }
        }

        /// <summary>
        /// Gets the UserState
        /// </summary>
        public IMessagingUserState UserState
        {
            get { return ModelComponentFactory.GetInstance<IMessagingUserState>(); }
        }

        /// <summary>
        /// Created on first access. The constructor only creates the inter-process event; listening
        /// starts in InitializeBackground.
        /// </summary>
        public static MessagingModel Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new MessagingModel();
                }
                return mInstance;
            }
        }

        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// Initializes a new instance of the MessagingModel class.
        /// </summary>
        private MessagingModel()
        {
            mProcessEvent = new InterProcessEvent();
        }

        /// <summary>
        /// Dispose all resources held py this class
        /// </summary>
        public override void Dispose()
        {
            // SMS mode goes back to Auto only when MBMMONITOR is not running. While it runs, the
            // mode is left as set during InitializeBackground.
            MbmPresentation.Dispose();
            if (!MbmFramework.Process.IsProcessAlreadyStarted(MbmProcesses.MBMMONITOR))
            {
                Device.Interface.SetSMSMode(MBM.SMSMode.Auto);
            }
            // The inter-process event is released before the device, so no show request is handled
            // during teardown.
            this.mProcessEvent.Dispose();
            ((IDisposable)this.Device).Dispose();


            // These run after the device has been disposed. Unsaved configuration changes are
            // discarded on exit.
            if (Configuration != null)
            {
                this.Configuration.RejectAllChanges();
            }

            if (UserState != null)
            {
                this.UserState.UpdateSMSStatus();
            }

        }

        /// <summary>
        /// Called once from InitializeBackground. A second call would subscribe each handler again
        /// and deliver every event twice.
        /// </summary>
        private void initEvents()
        {
            this.Device.ModuleStateUpdated += new ModuleStateUpdatedEventHandler(this.HandleDeviceModuleStateUpdated); ;
            this.UserState.ModelEvent += delegate(object sender, ModelEventArgs e) { base.FireModelEvent(sender, e); };           
            this.mProcessEvent.ShowSms += new InterProcessEvent.ShowSmsEventHandler(this.HandleProcessEventShowSms);
        }

        /// <summary>
        /// Reapplies the Real SMS mode that InitializeBackground sets.
        /// </summary>
        private void SyncronizeComponent()
        {
            this.Device.Interface.SetSMSMode(MBM.SMSMode.Real);
        }

        #endregion

        #region Event Handlers

        private void HandleDeviceModuleStateUpdated(object sender, ModuleStateUpdatedEventArgs e)
        {           
            // The two checks are independent. A transition to communicating restores the SMS mode,
            // and losing contact closes message boxes marked to close on disconnect.
            if (Device.IsModuleStateFromNotCommunicatingToCommunicating(e.NewValue, e.OldValue))
            {
                SyncronizeComponent();
            }          

            if (Device.IsModuleStateFromCommunicatingToNoContact(e.NewValue, e.OldValue))
            {
                MbmPresentation.UserMessage.CloseMessageBoxes(CloseMessageBoxOnEvent.Disconnect);
            }
        }
        /// <summary>
        /// Handles show message event. A request to show the message with the
        /// supplied id has been received from one of the background processes
        /// </summary>
        /// <param name="id">The id of the message to show, -1 for the last message</param>
        private void HandleProcessEventShowSms(int id)
        {
            SMSObject selectedMessage;
            // -1 selects the last message in the list. Any other value is matched by ID. An empty
            // list or an unknown ID shows nothing and fires no ShowMainWindow.
            if (id == -1)
            {
                selectedMessage = SMSList.SMSs.LastOrDefault();
            }
            else
            {
                selectedMessage = SMSList.SMSs.Find(s => s.ID == id);
            }
            if (selectedMessage == null)
            {
                return;
            }
            UserState.ShowSMS(selectedMessage);
            FireModelEvent("ShowMainWindow");
        }
        
        #endregion

        /// <summary>    
        /// Checks and handles other instance of this process.
        /// The presentation classes are created and the mutex is acquired.
        /// </summary>
        /// <returns>True: if no other instance of this process is running. False:otherwise</returns>
        public override bool CheckIfTheApplicationShouldStart()
        {
            // If SmsUtility is already running for the same user, its window is brought forward.
            // If it runs for another user, a message box is shown. In both cases this start is
            // refused.
            if (MbmFramework.Process.IsProcessAlreadyStarted("SmsUtility"))
            {
                if (MbmFramework.Process.IsThisUserRunningTwoProcesses("SmsUtility"))
                {
                    MbmFramework.Process.ShowMainWindow("SmsUtility");
                }
                else
                {
                    System.Windows.MessageBox.Show(
                        this.Message.MessageBoxUtilityAlreadyInUseText,
                        this.Message.MessageBoxUtilityAlreadyInUseHeading,
                        System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Hand);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Can be used by model to doo stuff when everything es up and running
        /// </summary>
        public override void PostRun()
        {
        }

        /// <summary>
        /// Construct all different components.
        /// </summary>
        public override void InitializeBackground()
        {
            // Real SMS mode is set right after the device is initialized and before the other
            // components.
            Device.InitializeComponent();
            Device.Interface.SetSMSMode(MBM.SMSMode.Real);
            SIM.InitializeComponent();
            Configuration.InitializeComponent();
            PhoneBook.InitializeComponent();
            SMSList.InitializeComponent();
            Groups.InitializeComponent();
            SearchManager.InitializeComponent();
            UserState.InitializeComponent();
            SendMessage.InitializeComponent();
            EditMessage.InitializeComponent();
            ReciveMessage.InitializeComponent();
            MbmSystem.InitializeComponent();
            this.mProcessEvent.StartListenForShowSms();
            // The command line is split on single spaces, and only its last two tokens are read.
            // For example "SmsUtility.exe ShowSMS 12" gives "ShowSMS" and ID 12. Fewer than two
            // tokens or a non-numeric ID throws, and the exception is caught and logged.
            UserState.ShowInit = false;
            this.initEvents();
            try
            {
                string[] arg = Environment.CommandLine.Split(' ');
                
                MbmFramework.Debug.Log(Severity.DEBUG, "CommandLine: " + Environment.CommandLine);
                if (arg[arg.Length - 2].Equals("ShowSMS"))
                {
                    int id = Int32.Parse(arg[arg.Length - 1]);
                    SMSObject selectedMessage = SMSList.SMSs.Find(s => s.ID == id);
                    if (selectedMessage == null)
                    {
                        // An ID with no matching message shows nothing.
                        return;
                    }
                    UserState.ShowSMS(selectedMessage);
                }
            }
            catch (Exception e)
            {
                MbmFramework.Debug.Log(Severity.ERROR, "Failed to read command line arguments: " + e.Message);
            }
        }
    }
}
