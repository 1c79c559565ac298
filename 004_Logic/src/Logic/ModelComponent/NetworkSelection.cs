/*
 * Keeps the modem's network state in bindable properties: registration, service, roaming, operator
 * text, signal bars, the current PLMN code and name, and the PLMN selection mode. It also lets a
 * view switch between automatic and manual operator selection. InitializeComponent syncs once by
 * polling the device when the module is past Search. InitEvents then subscribes to module-state
 * changes and registers device callbacks that keep the fields current. Two command messages drive
 * the flow: "UpdateNetworkList" starts a scan whose results arrive in OnPLMNsIdentifiedEvent, and
 * "SaveSelection" applies the choice on a worker thread and posts the outcome back to the main
 * thread. The device's mode (IsAutomaticSelected) and the user's pending choice
 * (IsAutomaticSelectedGui) are kept apart, and HasChanged compares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvalin.Mbm;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.ModelObject;
using Calvalin.MBM;
using Message = Calvalin.Mbm.Message.Message;

using Calvalin.Mbm.Threading;
using Calvalin.Mbm.Modem;
using Calvalin.Mbm.Debug;
using System.Threading;
using Calvalin.Mbm.Text;

namespace Calvalin.Mbm.ModelComponent
{
    /* This class is supposed to contain all that it concerns network selection
     * (except manual presentation)
     */
    class NetworkSelection : ModelComponentBase, INetworkSelection
    {
        #region Private

        /// <summary>
        /// Networks found by the last scan, rebuilt on each error-free PLMN identities result;
        /// RejectSelection sets it back to null.
        /// </summary>
        private List<NetworkDataObject> m_networkList;
        /// <summary>
        /// Mode as last reported by the device or written by SaveSelection; true means automatic,
        /// which matches a selection mode value of 0.
        /// </summary>
        private bool m_isAutomaticSelected;
        private string m_currentPlmnNetworkCode;
        private string m_currentPlmnNetworkName;
        private string m_errorMessage;
        /// <summary>
        /// The user's pending automatic/manual choice. It is overwritten whenever the device mode
        /// is set through the property or by a device event, so it only diverges while the user
        /// edits.
        /// </summary>
        private bool m_isAutomaticSelectedGui;
        /// <summary>
        /// Lazily built labels for the mode choice; nulled on language change so the next read
        /// rebuilds them.
        /// </summary>
        private Dictionary<bool, string> cashedList;
        private NetworkDataObject m_selectedNetwork;

        bool m_manualPLMNSelectionAllowed;
        /// <summary>
        /// Backs IsUpdatingNetworkList: true from the start of a scan or mode change until its
        /// result is handled, and while true HasChanged returns false.
        /// </summary>
        bool m_isUpdatingPLMN;
        string m_operator;
        /// <summary>
        /// Signal level as a bar count, taken from GetRssiBar or from signal-strength events.
        /// </summary>
        int m_rssiBarIndex;
        ServiceType m_service;
        RegistrationType m_registration;
        bool m_isRoaming;

        /// <summary>
        /// Getter for the IDeviceComponent.
        /// </summary>
        private IDeviceComponent Device
        {
            // Looked up from ModelComponentFactory on every access rather than kept in a field;
            // Connection below works the same way.
            get
            {
                return (IDeviceComponent)ModelComponentFactory.GetInstance<IDeviceComponent>();
            }
        }
        /// <summary>
        /// Getter for the IConnectionComponent.
        /// </summary>
        private IConnectionComponent Connection
        {
            get
            {
                return (IConnectionComponent)ModelComponentFactory.GetInstance<IConnectionComponent>();
            }
        }

        /// <summary>
        /// Filled lazily by Instance. The constructor is public, so instances made with new are
        /// separate from this one.
        /// </summary>
        static NetworkSelection mInstance;

        #endregion

        #region Public
        /// <summary>
        /// The network list.
        /// </summary>
        public List<NetworkDataObject> NetworkList
        {
            get
            {
                return m_networkList;
            }
            set
            {
                // Reference comparison: assigning the same list object again raises nothing, so a
                // list edited in place is not announced.
                if (value != m_networkList)
                {
                    m_networkList = value;
                    FirePropertyChanged("NetworkList");
                }
            }
        }
        /// <summary>
        /// Flag indicating whether or not the automatic selection is selected.
        /// </summary>
        public bool IsAutomaticSelected
        {
            get { return m_isAutomaticSelected; }
            set
            {
                // Writing the device mode always resets the user's pending choice to match, which
                // also clears ErrorMessage, so a pending manual choice is discarded.
                m_isAutomaticSelected = value;
                FirePropertyChanged("IsAutomaticSelected");
                FirePropertyChanged("HasChanged");
                IsAutomaticSelectedGui = value;
            }
        }
        /// <summary>
        /// Current PlmnNetworkCode.
        /// </summary>
        public string CurrentPlmnNetworkCode
        {
            get { return m_currentPlmnNetworkCode; }
            set
            {
                // Value-equal strings raise nothing. A real change also re-announces HasChanged,
                // which compares the selected network against this code.
                if (value != m_currentPlmnNetworkCode)
                {
                    m_currentPlmnNetworkCode = value;
                    FirePropertyChanged("CurrentPlmnNetworkCode");
                    FirePropertyChanged("HasChanged");
                }
            }
        }
        /// <summary>
        /// Current PlmnNetworkName.
        /// </summary>
        public string CurrentPlmnNetworkName
        {
            get { return m_currentPlmnNetworkName; }
            set
            {
                if (value != m_currentPlmnNetworkName)
                {
                    m_currentPlmnNetworkName = value;
                    FirePropertyChanged("CurrentPlmnNetworkName");
                }
            }
        }
        /// <summary>
        /// Displaying the error messag if needed.
        /// </summary>
        public string ErrorMessage
        {
            get { return m_errorMessage; }
            set
            {
                m_errorMessage = value;
                FirePropertyChanged("ErrorMessage");
            }
        }
        /// <summary>
        /// Flag indicating whether or not the automatic selection is selected.
        /// Used within the GUI.
        /// </summary>
        public bool IsAutomaticSelectedGui
        {
            get { return m_isAutomaticSelectedGui; }
            set
            {
                m_isAutomaticSelectedGui = value;
                // Any change of the choice clears the previous error text.
                ErrorMessage = string.Empty;
                FirePropertyChanged("IsAutomaticSelectedGui");
                FirePropertyChanged("HasChanged");
            }
        }
        /// <summary>
        /// List available for binding, contains automatic and manual selection.         
        /// </summary>
        public Dictionary<bool, string> ManuelOrAutomaticSelectionList
        {
            get
            {
                // Key true maps to the automatic label and false to the manual one, so a view can
                // bind the bool choice straight to these entries. The texts come from the modem
                // message set that is current when the cache is built.
                if (cashedList == null)
                {
                    cashedList = new Dictionary<bool, string>();
                    cashedList.Add(true, Message.ProfilesRadioButtonAutoSelectText);
                    cashedList.Add(false, Message.ProfilesRadioButtonUseText);
                }
                return cashedList;
            }
        }
        /// <summary>
        /// The selected network.
        /// </summary>
        public NetworkDataObject SelectedNetwork
        {
            get { return m_selectedNetwork; }
            set
            {
                m_selectedNetwork = value;
                FirePropertyChanged("SelectedNetwork");
                FirePropertyChanged("HasChanged");
            }
        }
        /// <summary>
        /// True if manual PLMN selection is possible i.e. the option should be displayed
        /// This value is cached in script for speed purposses.
        /// </summary>
        public bool IsManualPLMNSelectionAllowed
        {
            get { return m_manualPLMNSelectionAllowed; }
            set
            {
                m_manualPLMNSelectionAllowed = value;
                FirePropertyChanged("IsManualPLMNSelectionAllowed");
            }
        }

        /// <summary>
        /// Busy flag for scans and mode changes; it is set from the event handlers and also from
        /// the worker threads started below.
        /// </summary>
        public bool IsUpdatingNetworkList
        {
            get { return m_isUpdatingPLMN; }
            set
            {
                // If setting the value
                if (value != m_isUpdatingPLMN)
                {
                    m_isUpdatingPLMN = value;
                    FirePropertyChanged("IsUpdatingNetworkList");
                    FirePropertyChanged("HasChanged");
                }
            }
        }


        /// <summary>
        /// Flag indicating whether or not something is changed.
        /// </summary>
        public bool HasChanged
        {
            // Decides whether saving would change anything, with checks in this order. While busy,
            // it returns false. Automatic chosen while the device is already automatic returns
            // false. Manual chosen with no network selected returns false. Manual chosen while the
            // device is already manual returns false if the selected code is empty or equals
            // CurrentPlmnNetworkCode. Example: with choice manual, device manual and current code
            // "12345", selecting "12346" gives true and selecting "12345" gives false. Choosing
            // automatic while the device is manual gives true.
            get
            {
                // If PLMN selection is ongoing
                if (IsUpdatingNetworkList)
                {
                    return false;
                }

                // If automatic selection selected and already automatic
                if (IsAutomaticSelectedGui && IsAutomaticSelected)
                {
                    return false;
                }

                // If manual selection
                if (!IsAutomaticSelectedGui)
                {
                    // If a network is available
                    if (SelectedNetwork != null)
                    {
                        // If manual selection selected and already has selection
                        if (!IsAutomaticSelected)
                        {
                            // If no network selected
                            if (SelectedNetwork.NetworkCode == null || SelectedNetwork.NetworkCode == "")
                            {
                                return false;
                            }

                            // If same network selected as most recent one
                            if (SelectedNetwork.NetworkCode == CurrentPlmnNetworkCode)
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // No network available
                        return false;
                    }
                }

                // Assume the change is real
                return true;
            }
            // Assignments are ignored; the value is only ever computed by the getter.
            set { }
        }
        #endregion


        public string Operator
        {
            get { return m_operator; }
            set
            {
                // Operator holds the display text; value-equal strings raise nothing.
                if (value != m_operator)
                {
                    m_operator = value;
                    FirePropertyChanged("Operator");
                }
            }
        }
        public int SignalStrength
        {
            get { return m_rssiBarIndex; }
            set
            {
                if (value != m_rssiBarIndex)
                {
                    m_rssiBarIndex = value;
                    FirePropertyChanged("SignalStrength");
                }
            }
        }
        /// <summary>
        /// Inside this class the name Message resolves to this property, the modem message texts,
        /// so each Message.X here reads from it rather than from the aliased Message type.
        /// </summary>
        private WMMessage Message
        {
            get
            {
                return MbmPresentation.MbmMessage.ModemMessage;
            }
        }
        public ServiceType Service
        {
            get { return m_service; }
            set
            {
                if (value != m_service)
                {
                    m_service = value;
                    // Also raises ServiceText, so anything bound to that name re-reads it when the
                    // service changes.
                    FirePropertyChanged("ServiceText");
                    FirePropertyChanged("Service");
                }
            }
        }
        public RegistrationType Registration
        {
            get { return m_registration; }
            set
            {
                if (value != m_registration)
                {
                    m_registration = value;
                    // Same pattern as Service, also raising RegistrationText.
                    FirePropertyChanged("RegistrationText");
                    FirePropertyChanged("Registration");
                }
            }
        }
        public bool IsRoaming
        {
            get { return m_isRoaming; }
            set
            {
                if (value != m_isRoaming)
                {
                    m_isRoaming = value;
                    FirePropertyChanged("IsRoaming");
                    // ShowOperatorLogo depends on IsRoaming, so its notification is raised here as
                    // well.
                    FirePropertyChanged("ShowOperatorLogo");
                }
            }
        }

        public bool ShowOperatorLogo
        {
            get
            {
                // show logo?
                if (!IsRoaming)
                {
                    return true;
                }
                return MbmPresentation.Customization.Modem.ShowOperatorLogoInRoaming;
            }
            set { }
        }

        #region Static

        ///<summary>
        /// Get instance.
        ///</summary>
        /// <returns>An instance of the NetworkSelection component.</returns>
        public static NetworkSelection Instance
        {
            get
            {
                // Created on first read and reused afterwards.
                if (mInstance == null) mInstance = new NetworkSelection();
                return mInstance;
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor..
        /// </summary>
        public NetworkSelection()
            : base()
        {
            // Starts in automatic mode. Through the setter this also sets the GUI choice to
            // automatic and clears ErrorMessage.
            IsAutomaticSelected = true;
            // Subscribes to language changes so the cached mode labels can be rebuilt.
            Message.LanguageChanged += new LanguageChangedEventHandler(Message_LanguageChanged);
        }

        private void Message_LanguageChanged()
        {
            // Dropping the cache and announcing the property makes the next read of
            // ManuelOrAutomaticSelectionList rebuild the labels in the new language.
            cashedList = null;
            FirePropertyChanged("ManuelOrAutomaticSelectionList");
        }

        #endregion

        #region IModelComponent Members

        /// <summary>
        /// InitializeComponent
        /// </summary>
        public override void InitializeComponent()
        {
            if (Device.Interface != null)
            {
                Device.Interface.RegisterCallback(EventType.DeviceInserted, (object sender, DeviceInsertedEventArgs e) =>
                {
                    if (!e.IsInserted) IsUpdatingNetworkList = false;// Command will be setting this to true
                });
            }

            // If connected, synchronize with module
            if (Device.ModuleState > Enums.ModuleState.Search)
            {
                SyncronizeComponent();
            }

            // Subscribe to module state changes
            InitEvents();
        }

        /// <summary>
        /// Polls the device for the full state; it is called from InitializeComponent and on the
        /// locked-to-unlocked transition. Network status is read up to three times while the AT
        /// error code is nonzero, and the last result is applied either way.
        /// </summary>
        public void SyncronizeComponent()
        {
            int err = 0; // AT error code
            NetworkStatus networkStatus = Device.Interface.GetNetworkStatus(ref err);
            if (err != 0)
            {
                networkStatus = Device.Interface.GetNetworkStatus(ref err);
            }

            if (err != 0)
            {
                networkStatus = Device.Interface.GetNetworkStatus(ref err);
            }

            Registration = networkStatus.registration;
            // Roaming is derived from the registration value rather than read separately.
            IsRoaming = networkStatus.registration == RegistrationType.Roam;
            Service = networkStatus.service;
            CurrentPlmnNetworkCode = networkStatus.networkCode;
            CurrentPlmnNetworkName = networkStatus.OperatorName;
            IsManualPLMNSelectionAllowed = Device.Interface.GetIsManualPLMNSelectionModeAllowed(ref err);

            // The operator text also gets up to three attempts. If all of them fail, the
            // "searching operator" message is shown instead.
            string op_displayString = Device.Interface.GetOperatorDisplayString(ref err);
            if (err != 0)
            {
                op_displayString = Device.Interface.GetOperatorDisplayString(ref err);
            }
            if (err != 0)
            {
                op_displayString = Device.Interface.GetOperatorDisplayString(ref err);
            }
            if (err != 0)
            {
                Operator = Message.ConnectionSearchingOperator;
            }
            else
            {
                Operator = op_displayString;
            }


            SignalStrength = Device.Interface.GetRssiBar(ref err);
            // A selection mode of 0 means automatic; assigning through the property resets the GUI
            // choice as well.
            IsAutomaticSelected = Device.Interface.GetPLMNSelectionMode(ref err) == 0;
        }

        /// <summary>
        /// The module-state subscription is made before the null check, so it exists even without a
        /// device interface. Each device event is registered first and then started with
        /// StartNotify.
        /// </summary>
        private void InitEvents()
        {
            // Module state
            Device.ModuleStateUpdated += OnDeviceModuleStateUpdated;
            if (Device.Interface == null) return;
            // Service state
            Device.Interface.RegisterCallback(EventType.ServiceState, OnNetworkStatusEvent);
            //Register and start notify
            Device.Interface.StartNotify(EventType.ServiceState);
            // PLMN - selection mode
            Device.Interface.RegisterCallback(EventType.PLMNSelection, OnPLMNSelectionModeEvent);
            //Register and start notify
            Device.Interface.StartNotify(EventType.PLMNSelection);
            // PLMN - identities
            Device.Interface.RegisterCallback(EventType.PLMNIdentities, OnPLMNsIdentifiedEvent);
            //Register and start notify
            Device.Interface.StartNotify(EventType.PLMNIdentities);
            // Signal strength
            Device.Interface.RegisterCallback(EventType.SignalStrength, OnSignalStrengthEvent);
            //Register and start notify
            Device.Interface.StartNotify(EventType.SignalStrength);
            // Manual selection mode
            Device.Interface.RegisterCallback(EventType.ManuelPLMNSelectionAllowedChanged, OnManuellPLMNSelectionAllowedChanged);
            // Register and start notify
            Device.Interface.StartNotify(EventType.ManuelPLMNSelectionAllowedChanged);
        }

        private void OnDeviceModuleStateUpdated(object sender, ModuleStateUpdatedEventArgs e)
        {
            // On the switch from locked to unlocked a full sync runs, since callbacks are
            // registered at that point.
            if (Device.IsModuleStateFromLockedToUnlocked(e.NewValue, e.OldValue))
            {
                // Sync since this is when new callbacks are registered and we want all necessary data
                SyncronizeComponent();
            }
            else if (Enums.ModuleState.Search > e.NewValue) // Means no network available
            {
                // Any state below Search means no network: registration and service are reset, and
                // the current code and name are emptied.
                Registration = RegistrationType.NotRegistered;
                Service = ServiceType.NoService;
                CurrentPlmnNetworkName = string.Empty;
                CurrentPlmnNetworkCode = string.Empty;
            }
        }

        public override void Dispose()
        {
            // Only writes an informational log entry.
            Calvalin.Mbm.MbmFramework.Debug.Log(Severity.INFORMATION, "NetworkSelection Disposed");
        }

        public void OnPLMNSelectionModeEvent(PLMNSelectionModeEventArgs e)
        {
            // A nonzero error code leaves both mode fields untouched.
            if (e.ErrorCode == 0)
            {
                // The fields are written directly, bypassing the setters. As a result ErrorMessage
                // is not cleared and no HasChanged notification is raised here.
                m_isAutomaticSelected = (e.SelectionMode == 0);
                FirePropertyChanged("IsAutomaticSelected");

                m_isAutomaticSelectedGui = m_isAutomaticSelected;
                FirePropertyChanged("IsAutomaticSelectedGui");
            }
        }


        /// <summary>
        /// Turns a scan result into NetworkDataObjects, mapping each availability code to its
        /// localized text; codes outside the four known values get the unknown text. On error the
        /// list is left as it was, but the busy flag is cleared either way.
        /// </summary>
        public void OnPLMNsIdentifiedEvent(PLMNsIdentifiedEventArgs e)
        {
            if (e.ErrorCode == 0)
            {
                List<NetworkDataObject> list = new List<NetworkDataObject>();
                foreach (NetworkData networkData in e.Networks)
                {
                    NetworkDataObject networkObject = ModelObjectFactory.Create<NetworkDataObject>();
                    switch ((Availability)networkData.availability)
                    {
                        case Availability.Unknown:
                            networkObject.Availability = Message.Unknown;
                            break;
                        case Availability.Available:
                            networkObject.Availability = Message.PLMNAvabilityAvailable;
                            break;
                        case Availability.Home:
                            networkObject.Availability = Message.PLMNAvabilityHome;
                            break;
                        case Availability.Forbidden:
                            networkObject.Availability = Message.PLMNAvabilityForbidden;
                            break;
                        default:
                            networkObject.Availability = Message.Unknown;
                            break;
                    }
                    networkObject.Name = networkData.name;
                    networkObject.NetworkCode = networkData.networkCode;
                    networkObject.RAT = networkData.rat;

                    list.Add(networkObject);
                }

                // A new list object is built each time, so the reference check in NetworkList
                // always lets the notification through.
                NetworkList = list;

                // The current network is preselected only when exactly one entry carries its code.
                // If the code appears twice (for example once per radio access technology) or not
                // at all, the selection is cleared.
                if (NetworkList.Count(p => p.NetworkCode.Equals(CurrentPlmnNetworkCode)) == 1)
                {
                    this.SelectedNetwork = NetworkList.Find(p => p.NetworkCode.Equals(CurrentPlmnNetworkCode));
                }
                else
                {
                    this.SelectedNetwork = null;
                }
            }
            // Ends the busy state begun in UpdateNetworkList, also after an error.
            IsUpdatingNetworkList = false;
        }

        public void OnManuellPLMNSelectionAllowedChanged(ManuelPLMNSelectionAllowedChangedEventArgs e)
        {
            // Only updates the flag; disconnecting and forcing automatic mode happen in the
            // (sender, args) overload.
            IsManualPLMNSelectionAllowed = e.IsAllowed;
        }

        /// <summary>
        /// Copies the reported status into the properties. When service is present it also fetches
        /// the operator text and signal bars synchronously, which can block the calling thread for
        /// many seconds.
        /// </summary>
        internal void OnNetworkStatusEvent(object sender, NetworkStatusEventArgs e)
        {
            this.Service = e.Service;
            this.Registration = e.Registration;
            this.CurrentPlmnNetworkCode = e.NetworkCode;
            this.CurrentPlmnNetworkName = e.OperatorName;
            this.IsRoaming = (e.Registration == RegistrationType.Roam);

            if (e.HasService)  // Might be emergency call only or something else
            {
                int intErr = 0; // AT error code
                // Get operator display string, retried on error code 1006
                Operator = Device.Interface.GetOperatorDisplayString(ref intErr);
                // Error 1006 triggers up to two retries, after 5 s and then 10 s, so this step can
                // wait 15 s. Any other error keeps the first result.
                if (intErr == 1006)
                {
                    System.Threading.Thread.Sleep(5000);
                    Operator = Device.Interface.GetOperatorDisplayString(ref intErr);
                    if (intErr == 1006)
                    {
                        System.Threading.Thread.Sleep(10000);
                        Operator = Device.Interface.GetOperatorDisplayString(ref intErr);
                    }
                }

                // Get rssi bar
                for (int i = 0; i < 3; ++i)
                {
                    // Up to three reads, stopping at the first success and sleeping 5 s after each
                    // failure, including the last, so up to 15 s. Each read is assigned even when
                    // it fails.
                    SignalStrength = Device.Interface.GetRssiBar(ref intErr);
                    if (intErr == 0) // AT error code
                    {
                        break;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(5000);
                    }
                }
            }
        }

        /// <summary>
        /// Adapters with the (sender, args) shape used by RegisterCallback, each forwarding to the
        /// matching one-argument handler.
        /// </summary>
        internal void OnPLMNSelectionModeEvent(object sender, PLMNSelectionModeEventArgs e)
        {
            OnPLMNSelectionModeEvent(e);
        }

        internal void OnPLMNsIdentifiedEvent(object sender, PLMNsIdentifiedEventArgs e)
        {
            OnPLMNsIdentifiedEvent(e);
        }

        internal void OnManuellPLMNSelectionAllowedChanged(object sender, ManuelPLMNSelectionAllowedChangedEventArgs e)
        {
            OnManuellPLMNSelectionAllowedChanged(e);


            // Checking for connection, can stop running script as well
            if (!e.IsAllowed && !IsAutomaticSelected)     // If auto selection is set, this might cause problem after script is activated
            {
                // Runs when manual selection is withdrawn while the device is in manual mode. An
                // open connection is toggled off first, and then the device is put back in
                // automatic mode (0); the result of that call is not used.
                if (Connection.Connected)
                {
                    Connection.ToggleConnection();
                }

                this.Device.Interface.SetPLMNSelectionMode(0, new PLMNData());

            }

        }
        internal void OnSignalStrengthEvent(object sender, SignalStrengthEventArgs e)
        {
            // Failed readings are dropped, and the previous bar count is kept.
            if (e.ErrorCode == 0)
            {
                SignalStrength = e.Bars;
            }
        }

        /// <summary>
        /// Clears the error, marks busy and asks the device to scan. Results arrive later through
        /// OnPLMNsIdentifiedEvent, which clears the busy flag. If the request fails at once, the
        /// error text combines a local prefix with the device's message for that code, and busy is
        /// cleared here.
        /// </summary>
        private void UpdateNetworkList()
        {
            ErrorMessage = string.Empty;
            IsUpdatingNetworkList = true;

            int err = Device.Interface.GetPLMNSelection();//This triggers IdentifiedPlmns event
            if (err != 0)
            {
                ErrorMessage = string.Concat(Message.PlmnUpdateListWMCoreError, " ", Device.Interface.GetErrorMessage(err, ref err));
                IsUpdatingNetworkList = false;
            }
        }
        private void SaveSelection()
        {
            ErrorMessage = string.Empty;
            // The chosen mode is written to the field directly, without notification and before
            // any check, so it already reflects the choice even when the manual branch returns
            // early.
            m_isAutomaticSelected = IsAutomaticSelectedGui;

            if (!IsAutomaticSelectedGui)
            {
                // Manual mode with nothing selected stops with a prompt to choose a network and
                // sends no command.
                if (SelectedNetwork == null)
                {
                    ErrorMessage = MbmPresentation.MbmMessage.ModemMessage.MessageBoxChooseNetworkText;
                    return;
                }
                //Handle manual pln selection
                SetManualPlmnSelection(SelectedNetwork.NetworkCode, SelectedNetwork.RAT);


                //Force update
                FirePropertyChanged(Calvalin.Mbm.MbmFramework.Text.String.GetName(() => HasChanged));
            }
            else
            {
                SetAutomaticPlmnSelection();

                //Force update
                FirePropertyChanged(Calvalin.Mbm.MbmFramework.Text.String.GetName(() => HasChanged));
            }
        }

        /// <summary>
        /// Discards the user's pending choice by copying back the device mode, and drops the
        /// scanned list so a new scan is needed.
        /// </summary>
        public void RejectSelection()
        {
            IsAutomaticSelectedGui = IsAutomaticSelected;
            NetworkList = null;
        }

        /// <summary>
        /// Sends manual selection (mode 1 with the network code and radio access technology) on a
        /// new thread. Without the Windows 7 API flag, the result goes to
        /// SetManualPlmnSelectionAsyncDone on the main thread. With the flag, a failure forces
        /// automatic mode, shows the error and holds the worker for 70 s. In that branch busy and
        /// the error text are then cleared on the main thread.
        /// </summary>
        private void SetManualPlmnSelection(string p_networkCode, int p_rat)
        {
            Calvalin.Mbm.MbmFramework.Thread.ExecuteOnNewThread("SetManualPlmnSelection", delegate
            {
                // Set on the worker thread, so its notifications are raised there.
                IsUpdatingNetworkList = true;

                //Send command
                int err = Device.Interface.SetPLMNSelectionMode(1,
                   new PLMNData() { networkCode = p_networkCode, rat = p_rat });
                if (!Calvalin.Mbm.MbmFramework.Registry.IsWinSevenApi)
                {
                    Calvalin.Mbm.MbmFramework.Thread.ExecuteOnMainThread(delegate
                    {
                        SetManualPlmnSelectionAsyncDone(err);
                    });
                }
                else
                {
                    if (err != 0)
                    {
                        Calvalin.Mbm.MbmFramework.Debug.Log(Severity.INFORMATION, "isAuto: " + IsAutomaticSelected + ", isAutoGui: " + IsAutomaticSelectedGui);
                        IsAutomaticSelected = true;
                        ErrorMessage = Message.PlmnSetManualWMCoreError;
                        System.Threading.Thread.Sleep(70000);
                    }
                    Calvalin.Mbm.MbmFramework.Thread.ExecuteOnMainThread(delegate
                      {
                          IsUpdatingNetworkList = false;
                          ErrorMessage = string.Empty;
                      });
                }
            });
        }

        /// <summary>
        /// On failure, shows the error and falls back to automatic selection, which starts another
        /// worker and sets busy again.
        /// </summary>
        private void SetManualPlmnSelectionAsyncDone(int err)
        {
            if (err != 0)// Revert the selection to automatic on error.
            {
                ErrorMessage = Message.PlmnSetManualWMCoreError;
                IsUpdatingNetworkList = false;
                SetAutomaticPlmnSelection();
            }
            else
            {
                IsUpdatingNetworkList = false;
                ErrorMessage = string.Empty;
            }
        }

        /// <summary>
        /// Requests automatic mode (0) on a new thread, then waits 30 s whatever the outcome before
        /// reporting on the main thread. Busy stays true for that time, so HasChanged stays false.
        /// </summary>
        private void SetAutomaticPlmnSelection()
        {
            Calvalin.Mbm.MbmFramework.Thread.ExecuteOnNewThread("SetAutomaticPlmnSelection", delegate
            {
                IsUpdatingNetworkList = true;

                int err = Device.Interface.SetPLMNSelectionMode(0, new PLMNData());
                System.Threading.Thread.Sleep(30000);

                Calvalin.Mbm.MbmFramework.Thread.ExecuteOnMainThread(delegate
                {
                    SetAutomaticPlmnSelectionAsyncDone(err);
                });
            });
        }

        /// <summary>
        /// Marks the device as automatic even when the request failed, which also resets the GUI
        /// choice and clears ErrorMessage. The failure text is therefore set after that.
        /// </summary>
        private void SetAutomaticPlmnSelectionAsyncDone(int err)
        {
            IsUpdatingNetworkList = false;
            IsAutomaticSelected = true;

            if (err != 0)
            {
                // Display that an error had ocurred. 
                ErrorMessage = string.Concat(Message.PlmnSetAutomaticWMCoreError, " ", Device.Interface.GetErrorMessage(err, ref err));
            }
            else
            {
                ErrorMessage = string.Empty;
            }
        }

        #endregion

        #region ICommand Members

        /// <summary>
        /// mCanExecute 
        /// </summary>
        protected override bool mCanExecute
        {
            get { return true; }
        }
        /// <summary>
        /// HandleCommandExecute 
        /// </summary>
        protected override void HandleCommandExecute(string message)
        {
            // Only the two listed messages do anything; any other string is ignored.
            switch (message)
            {
                case "UpdateNetworkList": CommandUpdateNetworkList(); break;
                case "SaveSelection":
                    {
                        CommandUpdateSaveSelection();


                        break;
                    }
            }
        }



        /// <summary>
        /// Thin wrapper called from HandleCommandExecute; CommandUpdateNetworkList below does the
        /// same for the scan.
        /// </summary>
        private void CommandUpdateSaveSelection()
        {
            SaveSelection();
        }

        private void CommandUpdateNetworkList()
        {
            UpdateNetworkList();
        }

        #endregion
    }
}
