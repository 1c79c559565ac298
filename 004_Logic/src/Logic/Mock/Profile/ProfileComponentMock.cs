/*
 * Supplies a profile component with no modem attached: its profile list comes from the MBN APN
 * list, and the rest is held as plain settable values. The constructor subscribes to language
 * changes of the shared modem message object and fills ProfileListFrontEnd with one entry per APN
 * entry. Sort settings, selection state and window flags are stored and announced through
 * FirePropertyChanged. CurrentProfileListOrdering, CountryListSelectedValue and
 * ProfileListFrontEnd notify only when the value actually changes. The two label dictionaries are
 * built lazily, and profile operations such as saving, deleting and setting succeed without doing
 * anything.
 */
using System;
using System.Collections.Generic;

using Calvalin.Mbm.ModelObject;
using Calvalin.Mbm.Profile;
using Calvalin.Mbm.Enums;
using System.Windows;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Message;

namespace Calvalin.Mbm.ModelComponent.Mock {
    #region ProfileComponentMock
    /// <summary>
    /// Handles the MBN profile stuff.
    /// </summary>
    internal class ProfileComponentMock : ModelComponentBase, IProfileComponent {
        #region Declarations

        /// <summary>
        /// Never assigned in this class, so ProfileList always returns null.
        /// </summary>
        private ProfileListObject m_profileListObject;

        /// <summary>
        /// Both sort flags start false until a caller sets them.
        /// </summary>
        private bool m_IsAscendingUserDefinedColumn = false;
        private bool m_IsAscendingProfileNameColumn = false;

        /// <summary>
        /// Starts at the enum's default value; the setter below notifies only on a real change.
        /// </summary>
        private ProfileListOrderBy mCurrentProfileListOrdering;

        private bool mChoseProfileManual;

        /// <summary>
        /// Lazy cache behind AutoManualSelectionList. Message_LanguageChanged clears it so that the
        /// next read picks up the texts of the new language.
        /// </summary>
        private Dictionary<bool, string> mAutoManualSelectionList;
        #endregion
        #region IProfileComponent Members
        public ProfileListObject ProfileList {
            get { return m_profileListObject; }
        }

        /// <summary>
        /// The getter mirrors ChoseProfileManual, and the setter discards whatever value it is
        /// given.
        /// </summary>
        public bool IsNotDefaultProfileSetting {
            get {
                return ChoseProfileManual;
            }
            set {
            }
        }

        /// <summary>
        /// Unlike the profile name flag, setting this one neither changes
        /// CurrentProfileListOrdering nor refreshes the front-end list.
        /// </summary>
        public bool IsAscendingUserDefinedColumn {
            get { return m_IsAscendingUserDefinedColumn; }
            set {
                m_IsAscendingUserDefinedColumn = value;

                FirePropertyChanged("IsAscendingUserDefinedColumn");
            }
        }

        public bool IsAscendingProfileNameColumn {
            get { return m_IsAscendingProfileNameColumn; }
            // Order seen by listeners: first the ordering notification fires, but only if the
            // ordering was not already ProfileName. Next the front-end refresh is requested with
            // the current GUI selection, and the column flag is announced last.
            set {
                m_IsAscendingProfileNameColumn = value;

                CurrentProfileListOrdering = ProfileListOrderBy.ProfileName;
                // UpdateProfileListFrontEnd is empty here, so the list itself is not re-sorted.
                UpdateProfileListFrontEnd(SelectedProfileInGui);

                FirePropertyChanged("IsAscendingProfileNameColumn");
            }
        }

        public ProfileListOrderBy CurrentProfileListOrdering {
            get { return mCurrentProfileListOrdering; }
            set {
                // Skips the notification when the same ordering is assigned again; for example,
                // repeated sorting by ProfileName raises it only the first time.
                if (value != mCurrentProfileListOrdering) {
                    mCurrentProfileListOrdering = value;

                    FirePropertyChanged("CurrentProfileListOrdering");
                }
            }
        }

        public bool ChoseProfileManual {
            get {
                return this.mChoseProfileManual;
            }
            set {
                this.mChoseProfileManual = value;
                this.FirePropertyChanged("ChoseProfileManual");
            }
        }

        public Dictionary<bool, string> AutoManualSelectionList {
            get {
                // Built on first read, with key false carrying the automatic-selection label and
                // key true the "use" label.
                if (this.mAutoManualSelectionList == null) {
                    this.mAutoManualSelectionList = new Dictionary<bool, string>();
                    this.mAutoManualSelectionList.Add(false, MbmPresentation.MbmMessage.ModemMessage.ProfilesRadioButtonAutoSelectText);
                    this.mAutoManualSelectionList.Add(true, MbmPresentation.MbmMessage.ModemMessage.ProfilesRadioButtonUseText);
                }

                return this.mAutoManualSelectionList;
            }
            // Assignments are ignored; the dictionary is replaced only after
            // Message_LanguageChanged clears the cache.
            set {}
        }


        public string CountryListSelectedValue {
            get { return m_countryListSelectedValue; }
            set {
                // Strings are compared by value, so assigning the same text again raises nothing.
                // The field starts as an empty string, so an initial empty assignment is silent
                // while null would notify.
                if (value != m_countryListSelectedValue) {
                    m_countryListSelectedValue = value;
                    FirePropertyChanged("CountryListSelectedValue");
                }
            }
        }

        private bool mHasProfileSelectionChanged = false;

        public bool HasProfileSelectionChanged {
            get {
                return this.mHasProfileSelectionChanged;
            }
            set {
                this.mHasProfileSelectionChanged = value;
                this.FirePropertyChanged("HasProfileSelectionChanged");
            }
        }

        private bool mHasSelectedCustomProfile = false;

        public bool HasSelectedCustomProfile {
            get {
                return this.mHasSelectedCustomProfile;
            }
            set {
                this.mHasSelectedCustomProfile = value;
                this.FirePropertyChanged("HasSelectedCustomProfile");
            }
        }

        private bool mIsShowingMultipleWindow = false;

        public bool IsShowingMultipleWindow {
            get {
                return this.mIsShowingMultipleWindow;
            }
            set {
                this.mIsShowingMultipleWindow = value;
                this.FirePropertyChanged("IsShowingMultipleWindow");
            }
        }

        /// <summary>
        /// The index of the selected profile in the profile list
        /// </summary>
        private int mSelectedProfileIndex;
        /// <summary>
        /// The index of the selected profile in the profile list
        /// </summary>
        public int SelectedProfileIndex {
            get {
                return this.mSelectedProfileIndex;
            }
            set {
                this.mSelectedProfileIndex = value;
                this.FirePropertyChanged("SelectedProfileIndex");
            }
        }

        private System.Collections.ObjectModel.ObservableCollection<CustomProfile> mProfileListFrontEnd;
        public System.Collections.ObjectModel.ObservableCollection<CustomProfile> ProfileListFrontEnd {
            get {
                return this.mProfileListFrontEnd;
            }
            set {
                // Compares references through the object casts: reassigning the same instance does
                // not notify, while a new collection holding identical items does.
                if ((System.Object)value != (System.Object)this.mProfileListFrontEnd) {
                    this.mProfileListFrontEnd = value;
                    this.FirePropertyChanged("ProfileListFrontEnd");
                }
            }
        }

        private CustomProfile mSelectedProfileInGui;
        public CustomProfile SelectedProfileInGui {
            get {
                return this.mSelectedProfileInGui;
            }
            set {
                this.mSelectedProfileInGui = value;
                this.FirePropertyChanged("SelectedProfileInGui");
            }
        }

        private CustomProfile mSelectedProfileInProfileList;
        public CustomProfile SelectedProfileInProfileList {
            get {
                return this.mSelectedProfileInProfileList;
            }
            set {
                this.mSelectedProfileInProfileList = value;
                this.FirePropertyChanged("SelectedProfileInProfileList");
            }
        }

        private CustomProfile mCurrentProfile;
        public CustomProfile CurrentProfile {
            get {
                return this.mCurrentProfile;
            }
            set {
                this.mCurrentProfile = value;
                this.FirePropertyChanged("CurrentProfile");
            }
        }

        private CustomProfile mSelectedMultipleProfile;
        public CustomProfile SelectedMultipleProfile {
            get {
                return this.mSelectedMultipleProfile;
            }
            set {
                this.mSelectedMultipleProfile = value;
                this.FirePropertyChanged("SelectedMultipleProfile");
            }
        }

        private List<CustomProfile> mMultipleProfilesList;
        public List<CustomProfile> MultipleProfilesList {
            get {
                return this.mMultipleProfilesList;
            }
            set {
                this.mMultipleProfilesList = value;
                this.FirePropertyChanged("MultipleProfilesList");
            }
        }

        /// <summary>
        /// Auto-property without any notification, so views are not told when the window mode
        /// changes.
        /// </summary>
        public ProfileWindowModeType ManageProfileWindowTitle { get; set; }

        private Dictionary<string, string> mAuthenticationProtocols;
        public Dictionary<string, string> AuthenticationProtocols {
            get {
                // Built once, mapping the localized protocol names to fixed code strings.
                // Dictionary.Add throws ArgumentException if two of those localized names are
                // equal.
                if (this.mAuthenticationProtocols == null) {
                    this.mAuthenticationProtocols = new Dictionary<string, string>();
                    this.mAuthenticationProtocols.Add(this.Message.ProfileAuthProtNone, "00001");
                    this.mAuthenticationProtocols.Add(this.Message.ProfileAuthProtPAP, "00010");
                    this.mAuthenticationProtocols.Add(this.Message.ProfileAuthProtCHAP, "00100");
                    this.mAuthenticationProtocols.Add(this.Message.ProfileAuthProtMsCHAPv2, "10000");
                }

                return this.mAuthenticationProtocols;
            }
        }
        #endregion

        #region IProfileComponent Members
        /// <summary>
        /// Fetched from MbmPresentation on every access rather than stored.
        /// </summary>
        private Message.WMMessage Message {
            get { return MbmPresentation.MbmMessage.ModemMessage; }
        }

        /// <summary>
        /// Profile operations are no-ops. The Boolean ones return true without checking the profile
        /// or ID, so callers always take their success path.
        /// </summary>
        public void CancelProfile(CustomProfile customProfile) { }
        public Boolean SetProfile(int profileID) { return true; }
        public Boolean SetProfileAfterMutipleFound(CustomProfile cp) { return true; }
        public void NewProfile() { }
        public void SaveProfile(CustomProfile customProfile) { }
        /// <summary>
        /// Does not forward to FirePropertyChanged, so calling it notifies no one.
        /// </summary>
        public void RaisePropertyChanged(string name) { }
        public void RejectChanges() { }
        public Boolean DeleteProfile(CustomProfile customProfile) { return true; }
        public void EditProfile(CustomProfile customProfile) { }
        public void UpdateCustomProfilesFromConnectionProfiles(string mccAndMnc) { }
        public void UpdateProfileList() { }
        public void AddProvisioningProfile(CustomProfile cp) { }
        public void RejectManageProfileChanges() { }

        /// <summary>
        /// Initialised before the constructor body runs, so CountryListSelectedValue returns an
        /// empty string rather than null from the start.
        /// </summary>
        private string m_countryListSelectedValue = "";

        #endregion

        public ProfileComponentMock() {
            // Hooked before the list is filled; the handler only resets the auto/manual label
            // cache.
            this.Message.LanguageChanged += new LanguageChangedEventHandler(Message_LanguageChanged);

            // Goes through the setter, so a ProfileListFrontEnd notification fires while the
            // collection is still empty, and each Add below raises the collection's own change
            // events.
            this.ProfileListFrontEnd = new System.Collections.ObjectModel.ObservableCollection<CustomProfile>();
            // A null result would make the foreach throw NullReferenceException, while an empty
            // list leaves the collection empty.
            List<CsvProfile> items = MbmFramework.Profile.GetMbnApnList();
            foreach (CsvProfile p in items) {
                // Name and ProfileName both take the CSV profile name and the ID is copied; other
                // CustomProfile fields keep their defaults.
                this.ProfileListFrontEnd.Add(new CustomProfile() { Name = p.ProfileName, ProfileName = p.ProfileName, ID = p.ID });
            }
        }

        #region IModelComponent Members
        /// <summary>
        /// Clears the cache before notifying, so a listener that re-reads AutoManualSelectionList
        /// gets a dictionary built with the new language.
        /// </summary>
        private void Message_LanguageChanged() {
            this.mAutoManualSelectionList = null;
            this.FirePropertyChanged("AutoManualSelectionList");
        }

        protected override bool mCanExecute {
            get { return true; }
        }

        protected override void HandleCommandExecute(string message) {
        }

        public override void InitializeComponent() {
        }

        public override void Dispose() {
        }

        #region IProfileComponent Members

        /// <summary>
        /// Empty: a multiple-profile event passed here sets neither MultipleProfilesList nor
        /// IsShowingMultipleWindow.
        /// </summary>
        public void FireMultipleProfileFound(object sender, MBM.ProfileStatusChangedEventArgs e) {
        }

        public void UpdateProfileListFrontEnd(CustomProfile cp) {
        }

        #endregion
        #endregion
    }
    #endregion
}
