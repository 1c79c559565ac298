/*
 * Mirrors the network selection model with settable values and no modem behind it. Every setter
 * stores its value and reports the change by the property's name through FirePropertyChanged,
 * whether or not the value differs. The automatic-versus-manual choice is held twice, as
 * IsAutomaticSelected and IsAutomaticSelectedGui, and nothing here keeps the two in step.
 * ManuelOrAutomaticSelectionList builds its label dictionary on first read from the shared modem
 * message texts and reuses it afterwards. RejectSelection and the command and lifecycle overrides
 * do nothing.
 */
using System.Collections.Generic;

using Calvalin.Mbm.ModelObject;
using System.Linq.Expressions;
using Calvalin.Mbm;

namespace Calvalin.Mbm.ModelComponent.Mock {
    internal class NetworkSelectionMock : 
        ModelComponentBase,
        INetworkSelection {
        #region INetworkSelection Members

        /// <summary>
        /// Starts null, as do the other strings and object references; this class never fills them
        /// in on its own.
        /// </summary>
        private string mCurrentPlmnNetworkCode;
        public string CurrentPlmnNetworkCode {
            get {
                return this.mCurrentPlmnNetworkCode;
            }
            set {
                this.mCurrentPlmnNetworkCode = value;
                this.FirePropertyChanged("CurrentPlmnNetworkCode");
            }
        }

        private string mCurrentPlmnNetworkName;
        public string CurrentPlmnNetworkName {
            get {
                return this.mCurrentPlmnNetworkName;
            }
            set {
                this.mCurrentPlmnNetworkName = value;
                this.FirePropertyChanged("CurrentPlmnNetworkName");
            }
        }

        private string mErrorMessage;
        public string ErrorMessage {
            get {
                return this.mErrorMessage;
            }
            set {
                this.mErrorMessage = value;
                this.FirePropertyChanged("ErrorMessage");
            }
        }

        private string mOperator;
        public string Operator {
            get {
                return this.mOperator;
            }
            set {
                this.mOperator = value;
                this.FirePropertyChanged("Operator");
            }
        }

        private bool mShowOperatorLogo;
        public bool ShowOperatorLogo {
            get {
                return this.mShowOperatorLogo;
            }
            set {
                this.mShowOperatorLogo = value;
                this.FirePropertyChanged("ShowOperatorLogo");
            }
        }

        /// <summary>
        /// Starts false and changes only when assigned; no other setter here marks it.
        /// </summary>
        private bool mHasChanged;
        public bool HasChanged
        {
            get
            {
                return this.mHasChanged;
            }
            set
            {
                this.mHasChanged = value;
                this.FirePropertyChanged("HasChanged");
            }
        }

        /// <summary>
        /// Set independently of IsAutomaticSelectedGui: assigning one does not update the other.
        /// </summary>
        private bool mIsAutomaticSelected;
        public bool IsAutomaticSelected
        {
            get
            {
                return this.mIsAutomaticSelected;
            }
            set
            {
                this.mIsAutomaticSelected = value;
                this.FirePropertyChanged("IsAutomaticSelected");
            }
        }

        private bool mIsAutomaticSelectedGui;
        public bool IsAutomaticSelectedGui
        {
            get
            {
                return this.mIsAutomaticSelectedGui;
            }
            set
            {
                this.mIsAutomaticSelectedGui = value;
                this.FirePropertyChanged("IsAutomaticSelectedGui");
            }
        }

        /// <summary>
        /// Defaults to false, and nothing in this class checks it before SelectedNetwork is
        /// assigned.
        /// </summary>
        private bool mIsManualPLMNSelectionAllowed;
        public bool IsManualPLMNSelectionAllowed
        {
            get
            {
                return this.mIsManualPLMNSelectionAllowed;
            }
            set
            {
                this.mIsManualPLMNSelectionAllowed = value;
                this.FirePropertyChanged("IsManualPLMNSelectionAllowed");
            }
        }

        private bool mIsRoaming;
        public bool IsRoaming
        {
            get
            {
                return this.mIsRoaming;
            }
            set
            {
                this.mIsRoaming = value;
                this.FirePropertyChanged("IsRoaming");
            }
        }

        /// <summary>
        /// Only a flag for the view: setting it to true starts no search and leaves NetworkList
        /// untouched.
        /// </summary>
        private bool mIsUpdatingNetworkList;
        public bool IsUpdatingNetworkList
        {
            get
            {
                return this.mIsUpdatingNetworkList;
            }
            set
            {
                this.mIsUpdatingNetworkList = value;
                this.FirePropertyChanged("IsUpdatingNetworkList");
            }
        }

        /// <summary>
        /// Stored as given without clamping; starts at 0.
        /// </summary>
        private int mSignalStrength;
        public int SignalStrength
        {
            get
            {
                return this.mSignalStrength;
            }
            set
            {
                this.mSignalStrength = value;
                this.FirePropertyChanged("SignalStrength");
            }
        }

        private MBM.RegistrationType mRegistration;
        public MBM.RegistrationType Registration
        {
            get
            {
                return this.mRegistration;
            }
            set
            {
                this.mRegistration = value;
                this.FirePropertyChanged("Registration");
            }
        }

        /// <summary>
        /// Need not be an element of NetworkList; any object, or null, is accepted.
        /// </summary>
        private NetworkDataObject mSelectedNetwork;
        public NetworkDataObject SelectedNetwork
        {
            get
            {
                return this.mSelectedNetwork;
            }
            set
            {
                this.mSelectedNetwork = value;
                this.FirePropertyChanged("SelectedNetwork");
            }
        }

        private MBM.ServiceType mService;
        public MBM.ServiceType Service
        {
            get
            {
                return this.mService;
            }
            set
            {
                this.mService = value;
                this.FirePropertyChanged("Service");
            }
        }

        /// <summary>
        /// Lazily built cache behind ManuelOrAutomaticSelectionList; it is null until the first
        /// read.
        /// </summary>
        private Dictionary<bool, string> cashedList;
        public Dictionary<bool, string> ManuelOrAutomaticSelectionList {
            get {
                // Built once: the texts are taken from the modem message object at first access,
                // and later reads return the same dictionary.
                if (cashedList == null) {
                    cashedList = new Dictionary<bool, string>();
                    // Key true is paired with the automatic-selection label and false with the
                    // "use" label, so a choice bound to the key yields the matching bool.
                    cashedList.Add(true, MbmPresentation.MbmMessage.ModemMessage.ProfilesRadioButtonAutoSelectText);
                    cashedList.Add(false, MbmPresentation.MbmMessage.ModemMessage.ProfilesRadioButtonUseText);
                }

                return cashedList;
            }
        }

        /// <summary>
        /// Starts null rather than empty, so readers must check before iterating.
        /// </summary>
        private List<NetworkDataObject> mNetworkList;
        public List<NetworkDataObject> NetworkList
        {
            get
            {
                return this.mNetworkList;
            }
            set
            {
                this.mNetworkList = value;
                this.FirePropertyChanged("NetworkList");
            }
        }

        #endregion

        /// <summary>
        /// Empty: all selection values stay as last assigned.
        /// </summary>
        public void RejectSelection() {
        }

        #region IModelComponent Members

        /// <summary>
        /// Always true; commands then reach an empty HandleCommandExecute.
        /// </summary>
        protected override bool mCanExecute {
            get { return true; }
        }

        protected override void HandleCommandExecute(string message) {
        }

        public override void InitializeComponent() {
        }

        public override void Dispose() {
        }

        #endregion
    }
}
