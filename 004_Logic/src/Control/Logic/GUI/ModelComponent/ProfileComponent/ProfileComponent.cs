/*
 * Serves as the singleton model behind the profile screens. It reads the profile list and current
 * profile from the device interface into CustomProfile objects, filters them for the UI, and sends
 * user edits back through AddProfile, ModifyProfile, DeleteProfile and SetCurrentProfile.
 * m_profileList is the master list, and each front-end refresh rebuilds a filtered copy of it for
 * ProfileList. An ID of 0 marks automatic selection or a profile used through a device-side clone,
 * -1 marks an unsaved profile, and positive IDs are set directly. InitializeComponent must run
 * first so that the device callbacks, which update the current profile and the multiple-match
 * list, are registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Threading;
using System.Collections;
using System.Xml.Serialization;
using System.IO;
using System.Windows;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.ModelObject;

using Calvalin.Mbm.Message;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Modem;
using System.Windows.Threading;
using System.Reflection;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.Profile;
using System.Windows.Forms;

namespace Calvalin.Mbm.ModelComponent
{
    /// <summary>
    /// ProfileComponent class is created in order for the front end to be able to create, edit, delete profiles. 
    /// This ModelComponent holds information about operator profiles and user created profiles.
    /// </summary>
    internal class ProfileComponent : ModelComponentBase, IProfileComponent
    {

        #region Data structures
        /// <summary>
        /// Inner class for holding clone, which is information from the selected profile in profile lista when the radio button "choose profile manually" when working offline
        /// </summary>
        private class ClonedProfileObject
        {
            #region Data structures
            /// <summary>
            /// Holds the information of the cloned profile based on APN and profile name
            /// </summary>
            Calvalin.Mbm.ModelObject.CustomProfile m_clonedProfile = ModelObjectFactory.Create<CustomProfile>();
            /// <summary>
            /// Holds the current cloned profile status, when True it's valid for use otherwise not
            /// </summary>
            bool m_isValid = false;
            #endregion
            #region Constructors/Destructors
            /// <summary>
            /// Constructor
            /// </summary>
            public ClonedProfileObject()
            { }
            #endregion
            #region Accessors
            /// <summary>
            /// Propert for checking if the clone is still valid
            /// </summary>
            public bool IsValid
            {
                // False until CreateCloneOf succeeds, and false again after ReleaseClone.
                // IsCloneOf refuses every match while it is false, so a released clone is never
                // recognised even though its data is still held.
                get { return m_isValid; }
            }
            /// <summary>
            /// Gives access to the clone's ID
            /// </summary>
            public int ID
            {
                // Holds the ID passed to CreateCloneOf as newID, not the ID of the profile it was
                // copied from. Callers use it as the device-side profile to set or delete.
                get { return m_clonedProfile.ID; }
            }
            /// <summary>
            /// Gives access to the clone's ProfileName
            /// </summary>
            public string ProfileName
            {
                // Name and APN are the pair IsCloneOf compares; both come straight from the copied
                // profile.
                get { return m_clonedProfile.ProfileName; }
            }
            /// <summary>
            /// Gives access to the clones's APN
            /// </summary>
            public string APN
            {
                get { return m_clonedProfile.APN; }
            }
            #endregion
            #region Methods
            /// <summary>
            /// Method that tries to validate if a profile is a clone of the data type
            /// </summary>
            /// <param name="systemProfile">Profile to be validated</param>
            public bool IsCloneOf(CustomProfile systemProfile)
            {
                // Only profiles with ID 0 qualify, because the clone stands in for such a profile.
                // A null argument, any other ID or a released clone returns false before any field
                // is compared.
                if (systemProfile == null || systemProfile.ID != 0 || !IsValid)
                {
                    return false;
                }

                // Matching uses the exact, untrimmed ProfileName and APN only. Password, DNS and
                // other fields are not compared, so any ID-0 profile sharing name and APN counts
                // as the clone's source.
                return (
                m_clonedProfile.ProfileName == systemProfile.ProfileName
                    && m_clonedProfile.APN == systemProfile.APN);
            }
            /// <summary>
            /// Method that clones Profile information for UI.
            /// </summary>
            /// <param name="systemProfile">Profile to be used for copying."</param>
            public bool CreateCloneOf(CustomProfile systemProfile, int newID)
            {
                // A null source leaves the previous clone and its validity untouched and reports
                // failure.
                if (systemProfile == null)
                {
                    return false;
                }

                // A fresh object is created before copying, so the previous clone object is not
                // overwritten. TryValidateClone keeps a reference to that previous object and
                // copies it back afterwards.
                m_clonedProfile = ModelObjectFactory.Create<CustomProfile>();
                // Reflection copies every public instance property that has a setter, so writable
                // properties added to CustomProfile are cloned without changing this method.
                // Read-only properties are skipped.
                PropertyInfo[] properties = systemProfile.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);

                foreach (PropertyInfo pi in properties)
                {
                    if (pi.GetSetMethod() != null)
                    {
                        // Values are assigned as they are, so for reference-typed properties the
                        // clone receives the same object as the source.
                        m_clonedProfile.GetType().GetProperty(pi.Name).SetValue(m_clonedProfile, pi.GetValue(systemProfile, null), null);
                    }

                } m_clonedProfile.ID = newID;
                // The ID is overwritten after the copy because the copied ID is the source's own,
                // which is 0 for a real source. The clone must carry the device ID passed in, and
                // only then is it marked valid.
                m_isValid = true;
                return true;
            }
            /// <summary>
            /// Method that fires when updating UI list
            /// validates that the clone exists in the profile list
            /// </summary>
            /// <param name="clonedProf">Profile we are searching for</param>
            /// <param name="profList">Profile list where we are searching</param>
            public bool TryValidateClone(CustomProfile clonedProf, List<CustomProfile> profList)
            {
                // Rejects a candidate whose ID is 0, since a profile with ID 0 is what a clone is
                // made from, not a clone itself.
                if (clonedProf == null || profList == null || clonedProf.ID == 0)
                {
                    return false;
                }

                bool foundClonedProfile = false;
                // The current clone and its validity are saved because the check below temporarily
                // turns the candidate into the clone so that IsCloneOf can be reused.
                CustomProfile originalProfile = m_clonedProfile;
                bool isCloneValid = m_isValid;

                // After this call the clone holds the candidate's name, APN and nonzero ID and is
                // valid, so IsCloneOf succeeds for any ID-0 entry in profList with the same name
                // and APN. Example: a candidate with ID 5, 'Net' and 'apn.x' plus a list entry
                // with ID 0, 'Net' and 'apn.x' gives true.
                CreateCloneOf(clonedProf, clonedProf.ID);
                foreach (CustomProfile cp in profList)
                {
                    if (IsCloneOf(cp))
                    {
                        foundClonedProfile = true;
                        break;
                    }
                }

                // Restores the saved clone by copying it back with its own ID. The validity flag
                // is then restored separately, because CreateCloneOf always sets it to true.
                CreateCloneOf(originalProfile, originalProfile.ID);
                m_isValid = isCloneValid;

                return foundClonedProfile;
            }
            /// <summary>
            /// Release Clone.
            /// </summary>
            public void ReleaseClone()
            {
                // Only the flag is cleared; ID, name and APN keep their last values.
                // CommandApplyProfileSelectionSettings reads that ID before a new clone replaces
                // it.
                m_isValid = false;
            }
            #endregion
        }
        #endregion
        #region Data structures and member variables
        /// <summary>
        /// Source of all localized message texts used in dialogs, dropdown entries and the
        /// auto/manual list.
        /// </summary>
        Calvalin.Mbm.Message.WMMessage m_message = MbmPresentation.MbmMessage.ModemMessage;

        /// <summary>
        /// List of Profiles
        /// </summary>
        List<CustomProfile> m_profileList = new List<CustomProfile>();
        /// <summary>
        /// Created up front so CurrentProfile starts non-null. Device sync and status events change
        /// its fields in place instead of replacing the object.
        /// </summary>
        CustomProfile m_currentProfile = ModelObjectFactory.Create<CustomProfile>();
        /// <summary>
        /// Lock shared by UpdateCustomProfilesFromConnectionProfiles and the PROFILE_MATCHED branch
        /// of OnProfileStatusChangedEvent, both of which clear and refill MultipleProfilesList.
        /// </summary>
        object m_lockMultipleProfileUpdate = new object();

        Dispatcher m_dispatcher;
        /// <summary>
        /// Profile selected in the list before a new, copy or edit window opened. CancelProfile
        /// reselects it when an unsaved profile is discarded.
        /// </summary>
        CustomProfile m_previousSelectedProfile = null;

        /// <summary>
        /// Keyed by localized country name, sorted for display, with the normalized name as value.
        /// The COUNTRY filter looks up CountryListSelectedValue here.
        /// </summary>
        SortedDictionary<String, String> m_countryList = new SortedDictionary<string, string>();
        string m_countryListSelectedValue = "";
        List<string> m_filterDropdownList = new List<string>();

        /// <summary>
        /// Starts null and is created lazily through the ClonedProfile property; code should go
        /// through that property rather than this field.
        /// </summary>
        ClonedProfileObject m_clonedProfile;

        /// <summary>
        /// Candidates for the multiple profiles window. HasSIMMultipleProfiles, the dropdown
        /// contents and the MULTIPLE filter all read it.
        /// </summary>
        List<CustomProfile> m_multipleProfilesList = new List<CustomProfile>();

        ProfileListObject m_profileListObject = null;
        /// <summary>
        /// Position in FilterDropdownList; its setter turns the index into
        /// CurrentProfileListFilter.
        /// </summary>
        int m_filterComboBoxSelectedIndex = 0;
        ProfileFilterType m_currentProfileListFilter = ProfileFilterType.ALL;
        bool m_choseProfileManual = false;
        /// <summary>
        /// Built on the first read of AutoManualSelectionList.
        /// </summary>
        Dictionary<bool, String> m_autoManualSelectionList = null;

        CustomProfile m_selectedProfileInProfileList;
        private ProfileWindowModeType m_manageProfileWindowTitle;
        /// <summary>
        /// Singleton instance, created on the first access of Instance.
        /// </summary>
        static ProfileComponent mInstance = null;
        /// <summary>
        /// Resolved through the factory on every access rather than cached in a field.
        /// </summary>
        private IDeviceComponent Device { get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); } }
        #endregion

        #region Model events

        private ClonedProfileObject ClonedProfile
        {
            get
            {
                // Lazy creation means the first access yields a clone that is not yet valid, so
                // IsCloneOf rejects everything until CreateCloneOf runs.
                if (m_clonedProfile == null)
                {
                    m_clonedProfile = new ClonedProfileObject();
                }
                return m_clonedProfile;
            }
        }

        /// <summary>
        /// Gets or Sets the CurrentProfile.
        /// </summary>
        public CustomProfile CurrentProfile
        {
            get { return m_currentProfile; }
            set
            {
                // Reference comparison only. Changes made to fields of the existing object, as
                // SyncronizeComponent and the status handler do, raise no CurrentProfile
                // notification.
                if (value != m_currentProfile)
                {
                    m_currentProfile = value;
                    FirePropertyChanged("CurrentProfile");
                }
            }
        }

        /// <summary>
        /// Gets the Profilename of the CurrentProfile
        /// </summary>
        public string CurrentProfileName
        {
            get
            {
                // Returns an empty string instead of null when no current profile is set.
                if (CurrentProfile == null)
                {
                    return "";
                }

                return CurrentProfile.ProfileName;
            }
        }
        
        /// <summary>
        /// Gets the profile list.
        /// </summary>
        public ProfileListObject ProfileList
        {
            get
            {
                // Created on first access. InitEvents subscribes to its SelectionChanged through
                // this getter, and the field is not reassigned afterwards, so that subscription
                // stays on the list the UI uses.
                if (m_profileListObject == null)
                {
                    m_profileListObject = ModelObjectFactory.Create<ProfileListObject>();
                }
                return m_profileListObject;
            }
        }

        /// <summary>
        /// Gets or Sets the country list, which maps the localized country names
        /// to the normalized country names of the profiles.
        /// The contries are held in a sorted dictionary.
        /// </summary>
        public SortedDictionary<string, string> CountryList
        {
            get { return m_countryList; }
            set
            {
                // Reference check only. Assigning a different dictionary raises CountryList even
                // if the contents match, whereas FillCountryList edits the existing dictionary and
                // raises nothing here.
                if (value != m_countryList)
                {
                    m_countryList = value;
                    FirePropertyChanged("CountryList");
                }
            }
        }



        /// <summary>
        /// Filtered profile lists must have the SelectionChanged updated when the filter combobox changes selection in the gui
        /// </summary>
        public int FilterComboBoxSelectedIndex
        {
            get { return m_filterComboBoxSelectedIndex; }
            set
            {
                if (value != m_filterComboBoxSelectedIndex)
                {
                    m_filterComboBoxSelectedIndex = value;

                    // Indexes follow the order built by FillFilterDropdownList: 0 All, 1
                    // predefined, 2 user defined, and 3 the multiple-profiles entry when the SIM
                    // has candidates. Example: with MultipleProfilesList empty, index 3 selects
                    // COUNTRY instead, and any index of 4 or more is also treated as a country.
                    switch (m_filterComboBoxSelectedIndex)
                    {
                        //Fall through, "nothing selected" or "all" selected.
                        case -1:
                        case 0:
                            // -1 means the combobox has no selection and is handled like All.
                            CurrentProfileListFilter = ProfileFilterType.ALL;
                            break;

                        //Predefined selected.
                        case 1:
                            CurrentProfileListFilter = ProfileFilterType.PREINSTALLED;
                            break;

                        //User defined selected.
                        case 2:
                            CurrentProfileListFilter = ProfileFilterType.USERCREATED;
                            break;

                        //Multiple profiles selected when the SIM has them.
                        case 3:
                            if (HasSIMMultipleProfiles)
                            {
                                CurrentProfileListFilter = ProfileFilterType.MULTIPLE;
                            }
                            else
                            {
                                CurrentProfileListFilter = ProfileFilterType.COUNTRY;
                            }                        
                            break;

                        //Countries
                        default:
                            CurrentProfileListFilter = ProfileFilterType.COUNTRY;
                            break;
                    }

                    // Raised after CurrentProfileListFilter has already fired its own
                    // notification.
                    FirePropertyChanged("FilterComboBoxSelectedIndex");
                }
            }
        }
        /// <summary>
        /// Gets or Sets the country selected string.
        /// </summary>
        public string CountryListSelectedValue
        {
            get { return m_countryListSelectedValue; }
            set
            {
                if (value != m_countryListSelectedValue)
                {
                    // The field is set before the refresh because CreateNewProfileList reads
                    // CountryListSelectedValue under the COUNTRY filter. The refresh tries to keep
                    // the currently selected profile selected.
                    m_countryListSelectedValue = value;
                    UpdateProfileListFrontEnd(ProfileList.SelectedProfile);
                    FirePropertyChanged("CountryListSelectedValue");
                }
            }
        }
        /// <summary>
        /// Gets or Sets the current filter version of the profile list (Normal, user created, Predefined, Country).
        /// </summary>
        public ProfileFilterType CurrentProfileListFilter
        {
            get { return m_currentProfileListFilter; }
            set
            {
                // COUNTRY passes even when it is unchanged, so choosing another country still
                // raises the notification and the list can be filtered again. Other values fire
                // only on a real change.
                if (value == ProfileFilterType.COUNTRY || value != m_currentProfileListFilter)
                {
                    m_currentProfileListFilter = value;
                    FirePropertyChanged("CurrentProfileListFilter");
                }
            }
        }

        /// <summary>
        /// Gets or Sets the HasProfileSelectionChanged property to tell if true or false .
        /// </summary>
        public bool HasProfileSelectionChanged
        {
            get
            {
                #region used when going to auto->auto selection and now profile selected in profile list.
                // Checks run in order and the first match wins. In automatic mode, a
                // CurrentProfile.ID of 0, or -1 as set by the status handler when no profile is
                // active, counts as no change.
                if (CurrentProfile.ID == 0 && !ChoseProfileManual)
                {
                    return false;
                }
                #endregion

                #region used when going to auto->auto selection and a profile is selected in profile list.
                if (CurrentProfile.ID == -1 && !ChoseProfileManual)
                {
                    return false;
                }
                #endregion

                #region used when going to manual->auto selection.
                // Manual chosen while the device reports automatic selection (ID 0) is a change
                // that needs applying.
                if (CurrentProfile.ID == 0 && ChoseProfileManual)
                {
                    return true;
                }
                #endregion

                #region used when going from auto->manual selection.
                // Automatic chosen while any other nonzero device ID is active is a change. Every
                // non-manual case has returned by this point, so the code below only runs in
                // manual mode with a nonzero ID.
                if (CurrentProfile.ID != 0 && !ChoseProfileManual)
                {
                    return true;
                }
                #endregion

                #region used when in manual->manual selection.
                // Manual to manual: unchanged when the list selection has the current profile's
                // ID, or when it is the ID-0 source of the clone now active on the device.
                // Example: a selected ID-0 'Net' cloned as ID 9 while CurrentProfile.ID is 9 gives
                // false.
                if (ProfileList.SelectedProfile != null)
                {
                    if (CurrentProfile.ID != 0 && ProfileList.SelectedProfile.ID == CurrentProfile.ID)
                    {
                        return false;
                    }
                    if (ClonedProfile.IsCloneOf(ProfileList.SelectedProfile) && ClonedProfile.ID == CurrentProfile.ID)
                    {
                        return false;
                    }
                }
                #endregion
  
                // Reached in manual mode with nothing selected, or with a selection different from
                // the active profile, so applying is considered needed.
                return true;
            }
            set
            {
            }
        }
        /// <summary>
        /// Gets the HasProfileSelected property to tell if true or false.
        /// </summary>
        public bool HasProfileSelected
        {
            get { return (ProfileList.SelectedProfile != null); }
        }

        public bool HasSelectedCustomProfile
        {
            get
            {
                // True only when something is selected and that profile reports IsCustom.
                return (ProfileList.SelectedProfile != null) && ProfileList.SelectedProfile.IsCustom;
            }
        }

        /// <summary>
        /// Gets the name of the selected profile.
        /// </summary>
        public string SelectedProfileName
        {
            get
            {
                if (ProfileList.SelectedProfile != null)
                {
                    return ProfileList.SelectedProfile.ProfileName;
                }
                return "";
            }
        }
        /// <summary>
        /// Gets or Sets the ChoseProfileManual.
        /// </summary>
        public bool ChoseProfileManual
        {
            get { return m_choseProfileManual; }
            set
            {
                if (value != m_choseProfileManual)
                {
                    // IsNotDefaultProfileSetting and HasProfileSelectionChanged are computed from
                    // this flag, so their notifications are raised together with it.
                    m_choseProfileManual = value;
                    FirePropertyChanged("ChoseProfileManual");
                    FirePropertyChanged("IsNotDefaultProfileSetting");
                    FirePropertyChanged("HasProfileSelectionChanged");
                }
            }
        }



        /// <summary>
        /// Gets the manual/auto list.
        /// </summary>
        public Dictionary<bool, String> AutoManualSelectionList
        {
            get
            {
                if (m_autoManualSelectionList == null)
                {
                    // Keys are the two values of ChoseProfileManual, so a chosen key can be
                    // written to it directly: false maps to the automatic text, true to the manual
                    // one.
                    m_autoManualSelectionList = new Dictionary<bool, string>();
                    m_autoManualSelectionList.Add(false, m_message.ProfilesRadioButtonAutoSelectText);
                    m_autoManualSelectionList.Add(true, m_message.ProfilesRadioButtonUseText);
                }
                return m_autoManualSelectionList;
            }
            set
            {
            }
        }



        /// <summary>
        /// Gets or Sets the filter combobox list.
        /// </summary>
        public List<string> FilterDropdownList
        {
            get
            {
                return m_filterDropdownList;
            }
            set
            {
                // Reference check. FillFilterDropdownList passes a new list only when the contents
                // differ.
                if (m_filterDropdownList != value)
                {
                    m_filterDropdownList = value;
                    FirePropertyChanged("FilterDropdownList");
                }
            }
        }

        /// <summary>
        /// Gets or Sets the SelectedProfileInProfileList for editing the custom profiles
        /// </summary>
        public CustomProfile SelectedProfileInProfileList
        {
            get { return m_selectedProfileInProfileList; }
            set
            {
                if (value != m_selectedProfileInProfileList)
                {
                    m_selectedProfileInProfileList = value;
                    FirePropertyChanged("SelectedProfileInProfileList");
                }
            }
        }
        /// <summary>
        /// Property which returns if the profile being viewed is different from the selected profile
        /// This property is to be used to enable/disable the profile copy button 
        /// </summary>
        public bool HasNotSelectedCurrentProfile
        {
            get
            {
                // With nothing selected, the selection counts as different from the current
                // profile.
                if (ProfileList.SelectedProfile == null)
                {
                    return true;
                }

                // IsCustom profiles are compared by ID. Others are compared by APN and name only,
                // so an entry with the same data counts as the current profile even when the IDs
                // differ.
                if (ProfileList.SelectedProfile.IsCustom)
                {
                    return CurrentProfile.ID != ProfileList.SelectedProfile.ID;
                }
                else
                {
                    return CurrentProfile.APN != ProfileList.SelectedProfile.APN || CurrentProfile.ProfileName != ProfileList.SelectedProfile.ProfileName;
                }
            }
        }

        /// <summary>
        /// Property used to know if the application is showing the multiple found window.
        /// </summary>
        public bool IsShowingMultipleWindow
        {
            // Set when the PROFILE_MATCHED handler starts filling candidates. Cleared when a
            // candidate is applied, the SIM is removed or the module locks. While true,
            // UpdateCustomProfilesFromConnectionProfiles leaves MultipleProfilesList as it is.
            get;
            set;
        }

        /// <summary>
        /// List of multiple profiles found for the card.
        /// </summary>
        public List<CustomProfile> MultipleProfilesList
        {
            get
            {
                // The same list instance is always returned; it is cleared and refilled in place,
                // and the setter does nothing.
                return m_multipleProfilesList;
            }
            set
            {
            }
        }

        /// <summary>
        /// Property for know if has multiple profiles in the card
        /// </summary>
        public bool HasSIMMultipleProfiles
        {
            get
            {
                // Any entry counts. UpdateCustomProfilesFromConnectionProfiles fills the list only
                // when at least two profiles match, while the PROFILE_MATCHED handler adds
                // whatever it finds.
                return MultipleProfilesList.Count > 0;
            }
        }
        /// <summary>
        /// Profile selected to assign manually.
        /// </summary>
        public CustomProfile SelectedMultipleProfile
        {
            // Read by CommandSetManuellProfileWhenMultipleFound and reset to null after a
            // successful apply.
            get;
            set;
        }

        public ProfileWindowModeType ManageProfileWindowTitle
        {
            get { return m_manageProfileWindowTitle; }
            set
            {
                if (value != m_manageProfileWindowTitle)
                {
                    m_manageProfileWindowTitle = value;
                    FirePropertyChanged("ManageProfileWindowTitle");
                }
            }
        }

        /// <summary>
        /// True when selected manual or auto profiles, otherwise false.
        /// </summary>
        public bool IsNotDefaultProfileSetting
        {
            get
            {
                // Mirrors ChoseProfileManual; its notification is raised from that property's
                // setter, and the setter here does nothing.
                return ChoseProfileManual;
            }
            set
            {

            }
        }
        #endregion

        #region Constructors/Destructors

        /// <summary>
        /// Gets the ProfileComponent which is Singleton which are used every time it's instantiated.
        /// </summary>
        static public ProfileComponent Instance
        {
            get 
            {
                // Created on first access and reused afterwards. The constructor is private, so
                // this property is the only way to get an instance.
                if (mInstance == null)
                {
                    mInstance = new ProfileComponent();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Used to only allow private instance of constructor in order to limit creation of the ProfileComponent.
        ///</summary>
        private ProfileComponent()
        {
        }

        /// <summary>
        /// Initializes the component and registers its events.
        /// </summary>
        public override void InitializeComponent()
        {
            m_dispatcher = Dispatcher.CurrentDispatcher;

            InitEvents();

            if (Device.ModuleState > ModuleState.UNLOCKED)
            {
                SyncronizeComponent();
            }
        }

        /// <summary>
        /// Call for synchronize the component properties
        /// </summary>
        public void SyncronizeComponent()
        {
            // Device error code passed by reference; its value after GetCurrentProfile is not
            // checked.
            int error = 0;

            //Obtain two things
            // 1. Current profile information (profile id, name and APN etc)
            // 2. Preference set to auto or manual
            // then refresh profile list

            Calvalin.MBM.CurrentProfile currentProfile = Device.Interface.GetCurrentProfile(ref error);
            // Fields are copied into the existing CurrentProfile object rather than replacing it.
            CurrentProfile.ProfileName = currentProfile.profileName;
            CurrentProfile.APN = currentProfile.apn;
            CurrentProfile.ID = currentProfile.id;
            // A nonzero device profile ID means a specific profile was chosen; 0 means automatic
            // selection.
            ChoseProfileManual = (currentProfile.id == 0) ? false : true;

            // UpdateProfileList refills m_profileList, which FillCountryList then reads. The
            // dropdown depends on MultipleProfilesList.
            UpdateProfileList();
            FillCountryList();
            FillFilterDropdownList();
        }

        /// <summary>
        /// Releases the component.
        /// </summary>
        public override void Dispose()
        {
        }

        #endregion
        #region Class methods

        #region Temporary 

        /// <summary>
        /// Method that updates edit profile parameters
        /// </summary>
        /// <param name="customProfile">Selected profile </param>
        public void EditProfile(CustomProfile customProfile)
        {
            // Profiles with ID 0 are not put into edit mode; they only become the profile shown in
            // the manage window.
            if (customProfile.ID != 0)
            {
                customProfile.BeginEdit();
            }

            SelectedProfileInProfileList = customProfile;
        }

        /// <summary>
        /// Method that updates delete profile changes
        /// </summary>
        /// <param name="customProfile">Selected profile</param>
        /// <returns>True if successfully deleted</returns>
        public bool DeleteProfile(CustomProfile customProfile)
        {
            // A profile with ID 0 is never deleted and no dialog is shown.
            if (customProfile.ID == 0)
            {
                return false;
            }

            // The active device profile cannot be deleted; the user is told and nothing is sent to
            // the device.
            if (CurrentProfile.ID == customProfile.ID)
            {
                MbmPresentation.UserMessage.Show(m_message.ProfilesMessageCantDeleteSelected, m_message.SettingsHeaderProfiles, MbmMessageBoxButton.OK, MbmMessageBoxImage.Information);
                return false;
            }

            MbmDialogResult result = MbmPresentation.UserMessage.Show(m_message.ProfilesMessageDeleteSelected, m_message.ProfilesMessageDeleteSelectedHeader, MbmMessageBoxButton.YesNo, MbmMessageBoxImage.Question);

            if (result == MbmDialogResult.Yes)
            {
                // 0 means success; any other value is a device error code.
                int error = Device.Interface.DeleteProfile(customProfile.ID);

                #region If deleted
                if (error == 0)
                {
                    // The list is refreshed only when the object was actually in m_profileList;
                    // the refresh reselects CurrentProfile.
                    if (m_profileList.Remove(customProfile))
                    {
                        UpdateProfileListFrontEnd();
                    }
                    // Success is reported once the device deleted the profile, even if the object
                    // was not found in the local list.
                    return true;
                }
                #endregion
                #region If ERROR Print error message when unable to delete the profile on the module
                else
                {
                    // After a failure the list is reloaded from the device, so the UI shows what
                    // the module holds.
                    MbmPresentation.UserMessage.Show(m_message.ProfileDeleteWMCoreError + " " + Device.Interface.GetErrorMessage(error, ref error), m_message.Error, MbmMessageBoxButton.OK, MbmMessageBoxImage.Error);
                    UpdateProfileList();
                }
                #endregion
            }
            return false;
        }


        /// <summary>
        /// Method that updates new profile changes
        /// </summary>
        public void NewProfile()
        {
            CustomProfile cp = ModelObjectFactory.Create<CustomProfile>();
            // -1 marks the profile as unsaved. SaveProfile adds it with AddProfile, and
            // CancelProfile removes it from the list.
            cp.ID = -1;
            // Gives the new profile a unique name, using the default new-profile text when its
            // name is empty.
            FindUniqueProfileName(ref cp);
            // Added to the master list without refreshing the front end, so later uniqueness
            // checks, saving and cancelling find it.
            m_profileList.Add(cp);
            cp.BeginEdit();
            SelectedProfileInProfileList = cp;
        }

        /// <summary>
        /// Validate and Save the edited or new profile.
        /// </summary>
        public void SaveProfile(CustomProfile customProfile)
        {
            // A duplicate or blank name is replaced with a unique one rather than rejected.
            // CommandSaveProfile runs its own check, with a warning, before calling this.
            if (!IsProfileNameUnique(customProfile))
            {
                FindUniqueProfileName(ref customProfile);
            }

            // Each address goes through the framework's ValidateIPAddress before the automatic
            // flags are derived from the results.
            customProfile.DNS1 = Calvalin.Mbm.MbmFramework.Text.String.ValidateIPAddress(customProfile.DNS1);
            customProfile.DNS2 = Calvalin.Mbm.MbmFramework.Text.String.ValidateIPAddress(customProfile.DNS2);
            customProfile.staticIP = Calvalin.Mbm.MbmFramework.Text.String.ValidateIPAddress(customProfile.staticIP);
            // Both DNS entries empty means automatic DNS; an empty static IP means an
            // automatically obtained address.
            customProfile.ObtainDNSAutomatically = customProfile.DNS1 == "" && customProfile.DNS2 == "";
            customProfile.ObtainIPAutomatically = customProfile.staticIP == "";
            // Spaces are removed after the flags are computed, and only from non-null values.
            if (customProfile.DNS1 != null) customProfile.DNS1 = customProfile.DNS1.Replace(" ", "");
            if (customProfile.DNS2 != null) customProfile.DNS2 = customProfile.DNS2.Replace(" ", "");
            if (customProfile.staticIP != null) customProfile.staticIP = customProfile.staticIP.Replace(" ", "");

            // The device profile is built from the edited values; apn2 and country are always sent
            // as empty strings.
            Calvalin.MBM.Profile profile = new Calvalin.MBM.Profile()
            {
                id = customProfile.ID,
                name = customProfile.Name,
                password = customProfile.Password,
                apn = customProfile.APN,
                apn2 = string.Empty, // Currently not used.
                profileName = customProfile.ProfileName,
                authenticationProtocols = customProfile.AuthenticationProtocols,
                askForPwd = customProfile.AskForPassword,
                dns1 = customProfile.DNS1,
                dns2 = customProfile.DNS2,
                staticIP = customProfile.staticIP,
                country = string.Empty // Getting set by software and not editable as of today.
            };

            int error = 0;
            // -1 means never saved: AddProfile returns the new device ID into the profile and
            // reports failure through error. Existing profiles go through ModifyProfile, whose
            // return value is the error code.
            if (customProfile.ID == -1)
            {
                customProfile.ID = Device.Interface.AddProfile(profile, ref error);
            }
            else
            {
                error = Device.Interface.ModifyProfile(profile);
            }

            #region If OK
            if (error == 0)
            {
                // Edit mode is committed only after the device accepted the change.
                customProfile.EndEdit();
                // When the saved profile is the active one, it is applied again so the device uses
                // the new settings. Its name and APN are then read back into CurrentProfile.
                if (CurrentProfile.ID == customProfile.ID)
                {
                    SetProfile(customProfile.ID);
                    Calvalin.MBM.CurrentProfile currentProfile = Device.Interface.GetCurrentProfile(ref error);
                    CurrentProfile.ProfileName = currentProfile.profileName;
                    CurrentProfile.APN = currentProfile.apn;
                }
            }
            #endregion

            #region If NOT OK
            else
            {
                // After a failure the edit is rolled back, and CancelProfile also removes the
                // profile from the list if it still has ID -1.
                MbmPresentation.UserMessage.Show(m_message.ProfileSaveWMCoreError + " " + Device.Interface.GetErrorMessage(error, ref error), m_message.Error, MbmMessageBoxButton.OK, MbmMessageBoxImage.Error);
                CancelProfile(customProfile);
            }
            #endregion
        }

        /// <summary>
        /// Adds the connection profiles that match the MCC and MNC to the profile list
        /// and updates the list of multiple profiles found for the SIM.
        /// </summary>
        /// <param name="mccAndMnc">The MccMnc of the SIM.</param>
        public void UpdateCustomProfilesFromConnectionProfiles(string mccAndMnc)
        {
            Calvalin.Mbm.MbmFramework.Debug.Log(Severity.INFORMATIONAL, "Updating Profile List for MccAndMnc = {0}", mccAndMnc);

            // Entries from the framework's APN list whose MCC plus zero-padded MNC equals
            // mccAndMnc exactly.
            List<CsvProfile> matchingProfiles = GetProfilesMatchingMccAndMnc(mccAndMnc);
            List<CustomProfile> foundProfiles = new List<CustomProfile>();

            foreach (CsvProfile csvProfile in matchingProfiles)
            {
                // Only credentials, APN, authentication and name come from the CSV entry; DNS, IP
                // and country keep the factory defaults.
                CustomProfile cp = ModelObjectFactory.Create<CustomProfile>();
                cp.AskForPassword = false;
                cp.Name = csvProfile.UserName;
                cp.Password = csvProfile.Password;
                cp.APN = csvProfile.APN;
                cp.AuthenticationProtocols = csvProfile.AuthProtocol;
                cp.ProfileName = csvProfile.ProfileName;
                // Every match goes into foundProfiles, including ones already in the list, so the
                // candidate count covers all matches.
                foundProfiles.Add(cp);

                // Existence is tested by trimmed name and APN. Only new profiles are saved to the
                // device, marked -1 first, and SaveProfile may rename them to keep names unique.
                if (!CustomProfileExists(cp))
                {
                    cp.ID = -1;
                    m_profileList.Add(cp);
                    SaveProfile(cp);
                    Calvalin.Mbm.MbmFramework.Debug.Log(Severity.INFORMATIONAL, "Found a new Profile that matches the MccAndMnc, adding it to the profile list. ID = {0}, Name = {1}, APN = {2}", cp.ID, cp.Name, cp.APN);
                }
            }

            // The PROFILE_MATCHED handler uses the same lock, so the two never rebuild
            // MultipleProfilesList at the same time.
            lock (m_lockMultipleProfileUpdate)
            {
                // While the multiple profiles window is open, its candidates are kept as they are.
                if (!IsShowingMultipleWindow)
                {
                    MultipleProfilesList.Clear();

                    // A single match is not offered as a choice, so the list stays empty and
                    // HasSIMMultipleProfiles becomes false.
                    if (foundProfiles.Count > 1)
                    {
                        foreach (CustomProfile cp in foundProfiles)
                        {
                            MultipleProfilesList.Add(cp);
                        }
                    }
                }

                // The dropdown is rebuilt before the index is set, so entry 3 exists whenever the
                // list has candidates.
                FillFilterDropdownList();

                // Example: three matches select index 3, which maps to the MULTIPLE filter; one or
                // no match selects index 0, All.
                if (MultipleProfilesList.Count > 1)
                {
                    FilterComboBoxSelectedIndex = 3;
                }
                else
                {
                    FilterComboBoxSelectedIndex = 0;
                }

                Calvalin.Mbm.MbmFramework.Debug.Log(Severity.INFORMATIONAL, "SIM {0} multiple profiles.", HasSIMMultipleProfiles ? "has" : "doesn't have");
            }
        }

        /// <summary>
        /// Used when the user whants to cancel the edit/new profile.
        /// </summary>
        public void CancelProfile(CustomProfile customProfile)
        {
            // Edits are rolled back first; only profiles still marked -1, never saved, are also
            // removed from the list.
            customProfile.CancelEdit();

            if (customProfile.ID == -1)
            {
                if (m_profileList.Remove(customProfile))
                {
                    // The refresh reselects the profile that was selected before the window
                    // opened, or CurrentProfile when that is null.
                    UpdateProfileListFrontEnd(m_previousSelectedProfile);
                }
            }
        }

        #endregion

        /// <summary>
        /// Copies a profile when the user wants to save an existing profile.
        /// </summary>
        /// <param name="originalProfile">The original profile that is to be copied</param>
        private void CopyProfile(CustomProfile originalProfile)
        {
            // The target is the profile NewProfile just stored in SelectedProfileInProfileList, so
            // callers must call NewProfile first.
            CustomProfile cp = SelectedProfileInProfileList;
            if (cp == null)
            {
                return;
            }

            // The original name is copied and then made unique. Example: copying 'Net' while 'Net'
            // exists gives 'Net #1'.
            cp.ProfileName = originalProfile.ProfileName;
            FindUniqueProfileName(ref cp);
            // ID and Country are not copied, so the copy keeps -1 and is later saved as a new
            // profile.
            cp.Name = originalProfile.Name;
            cp.APN = originalProfile.APN;
            cp.AskForPassword = originalProfile.AskForPassword;
            cp.AuthenticationProtocols = originalProfile.AuthenticationProtocols;
            cp.Password = originalProfile.Password;
            cp.DNS1 = originalProfile.DNS1;
            cp.DNS2 = originalProfile.DNS2;
            cp.staticIP = originalProfile.staticIP;
            cp.ObtainDNSAutomatically = originalProfile.ObtainDNSAutomatically;
            cp.ObtainIPAutomatically = originalProfile.ObtainIPAutomatically;
        }
       

        /// <summary>
        /// Sets profile on device when authentication is performed.
        /// </summary>
        /// <returns>True if successfully connected, false otherwise.</returns>
        public bool SetProfile(int profileID)
        {
            // In automatic mode the profileID argument is ignored and 0 is sent, the value the
            // device reports as the current ID when nothing is chosen manually.
            int profileId = 0;
            if (ChoseProfileManual)
            {
                // Manual mode needs a positive ID. A value of 0 or -1 gives an error message and
                // nothing is sent.
                if (profileID > 0)
                {
                    profileId = profileID;
                }
                else
                {
                    // Error.
                    MbmPresentation.UserMessage.Show(m_message.ProfileErrorIdNotFound, m_message.Error, MbmMessageBoxButton.OK, MbmMessageBoxImage.Error);
                    return false;
                }
            }

            // A nonzero return is a device error code; it is shown together with its message text.
            int error = Device.Interface.SetCurrentProfile(profileId);
            if (error != 0)
            {
                MbmPresentation.UserMessage.Show(m_message.ProfileErrorWmCoreError + " " + Device.Interface.GetErrorMessage(error, ref error), m_message.Error, MbmMessageBoxButton.OK, MbmMessageBoxImage.Error);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Method for updating the profile list in a thread safe manner.
        /// </summary>
        public void UpdateProfileList()
        {
           // All the work runs through the framework's ExecuteOnMainThread, so m_profileList and
           // the observable list are changed on the main thread.
           Calvalin.Mbm.MbmFramework.Thread.ExecuteOnMainThread(
                        () =>
                        {
                            int error = 0;
                            // The error code is not checked; the returned ArrayList is iterated
                            // directly.
                            ArrayList profiles = Device.Interface.GetProfileList(ref error);

                            List<CustomProfile> tempProfileList = new List<CustomProfile>();
                            foreach (Calvalin.MBM.Profile p in profiles)
                            {
                                CustomProfile cp = ModelObjectFactory.Create<CustomProfile>();
                                cp.ID = p.id;
                                cp.Name = p.name;
                                cp.Password = p.password;
                                cp.APN = p.apn;
                                cp.ProfileName = p.profileName;
                                // The authentication value is converted by the framework's
                                // GetAuthProtocol, while the other fields are copied as they are.
                                cp.AuthenticationProtocols = Calvalin.Mbm.MbmFramework.Profile.GetAuthProtocol(p.authenticationProtocols);
                                cp.AskForPassword = p.askForPwd;
                                cp.DNS1 = p.dns1;
                                cp.DNS2 = p.dns2;
                                cp.staticIP = p.staticIP;
                                cp.Country = p.country;
                                tempProfileList.Add(cp);
                            }

                            // Remove clone from m_profilelist (if it is there)
                            List<CustomProfile> toRemove = new List<CustomProfile>();
                            // Finds device profiles that are clones: entries with a nonzero ID
                            // whose name and APN equal those of an ID-0 entry in the same list.
                            // Example: entries with ID 0 and ID 12, both 'Net' with equal APN,
                            // leave only the ID-0 one.
                            foreach (CustomProfile cp in tempProfileList)
                            {
                                if (ClonedProfile.TryValidateClone(cp, tempProfileList))
                                {
                                    toRemove.Add(cp);
                                    // If the active profile is such a clone, the clone object is
                                    // rebuilt from it with its device ID and marked valid, so
                                    // later applies and deletes target that profile.
                                    if (CurrentProfile.ID == cp.ID)
                                    {
                                        ClonedProfile.CreateCloneOf(cp, cp.ID);
                                    }
                                }
                            }

                            // Removal happens after the scan so the list is not changed while it
                            // is being enumerated.
                            foreach (CustomProfile cp in toRemove)
                            {
                                tempProfileList.Remove(cp);
                            }

                            // The master list object is kept and only its contents are replaced.
                            m_profileList.Clear();
                            m_profileList.AddRange(tempProfileList);
                            UpdateProfileListFrontEnd();
                        });
        }

        /// <summary>
        /// Method used for set the profile when the SIM has more than one profile.
        /// </summary>
        /// <param name="cp"></param>
        /// <returns></returns>
        public bool SetProfileAfterMutipleFound(CustomProfile cp)
        {
            if (cp != null)
            {
                // The window flag is cleared first, so later SIM matches can refill the candidate
                // list.
                IsShowingMultipleWindow = false;
                // -1 makes SaveProfile add the candidate as a new device profile when it is not
                // yet in the list.
                cp.ID = -1;

                // Custom profile already exists?
                if (CustomProfileExists(cp))
                {
                    // An existing entry is looked up by exact name and replaces cp, so that
                    // entry's ID is used.
                    foreach (CustomProfile profile in m_profileList)
                    {
                        if (profile.ProfileName == cp.ProfileName)
                        {
                            cp = profile;
                            break;
                        }
                    }
                }
                else
                {
                    m_profileList.Add(cp);
                    // SaveProfile writes the device ID returned by AddProfile into cp.
                    SaveProfile(cp);
                }

                // Manual mode is set before SetProfile, which otherwise sends 0 and ignores the
                // ID.
                ChoseProfileManual = true;

                int profileId = cp.ID;
                // An ID-0 entry is applied through a device-side clone; an existing clone with the
                // same name and APN is reused.
                if (profileId == 0)
                {
                    if (!ClonedProfile.IsCloneOf(cp))
                    {
                        bool success = AddNewClone(cp);

                        if (!success)
                        {
                            return false;
                        }
                    }
                    profileId = ClonedProfile.ID;
                }

                bool setSuccess = SetProfile(profileId);
                return setSuccess;
            }
            else
            {
                MbmPresentation.UserMessage.Show(m_message.ChooseProfile, m_message.SettingsHeaderProfiles, MbmMessageBoxButton.OK, MbmMessageBoxImage.Information);
                return false;
            }
        }

        /// <summary>
        /// Method used for add the provisioning profile
        /// </summary>
        /// <param name="cp"></param>
        public void AddProvisioningProfile(CustomProfile cp)
        {
            // The profile is appended without a uniqueness check and selected in the refreshed
            // list.
            if (cp != null)
            {
                m_profileList.Add(cp);
                UpdateProfileListFrontEnd(cp);
            }
        }

        /// <summary>
        /// Raises the property changed event for the given property.
        /// </summary>
        public void RaisePropertyChanged(string name)
        {
            // Public wrapper that lets other code raise this component's property notifications.
            FirePropertyChanged(name);
        }

        /// <summary>
        /// Rejects all changes made in the profiles.
        /// </summary>
        public void RejectChanges()
        {
            // Every profile in the master list rolls back its pending edits.
            foreach (CustomProfile cp in m_profileList)
            {
                cp.CancelEdit();
            }

            if (CurrentProfile != null)
            {
                // The manual flag is reset from the current profile's IsCustom, and the list
                // reselects the current profile.
                ChoseProfileManual = CurrentProfile.IsCustom;
                UpdateProfileListFrontEnd(CurrentProfile);
            }
        }

        /// <summary>
        /// Internal methods for trying rejecting all changes in the profile list.
        /// </summary>
        public void RejectManageProfileChanges()
        {
            // Iterates a copy taken with ToList, so m_profileList may change during the loop.
            foreach (CustomProfile cp in m_profileList.ToList<CustomProfile>())
            {
                cp.CancelEdit();
            }

            // An unsaved profile from the manage window is removed from the list; existing
            // profiles only lose their changes.
            CustomProfile newProfile = SelectedProfileInProfileList;
            if (newProfile == null)
            {
                return;
            }

            // If cancelling and new profile is beeing added we need to remove it
            if (newProfile.ID == -1)
            {
                CancelProfile(newProfile);
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Fills the dropdown filter combobox based on predefined and user created profiles
        /// </summary>
        private void FillFilterDropdownList()
        {
            // Entries follow the order FilterComboBoxSelectedIndex expects: 0 All, 1 predefined, 2
            // user defined and, when present, 3 multiple.
            List<string> tempList = new List<string>();
            tempList.Add(MbmPresentation.MbmMessage.ModemMessage.ProfileCountryListAll);
            tempList.Add(MbmPresentation.MbmMessage.ModemMessage.ProfileCountryListPredefined);
            tempList.Add(MbmPresentation.MbmMessage.ModemMessage.ProfileCountryListUserdefined);

            if (HasSIMMultipleProfiles)
            {
                tempList.Add(MbmPresentation.MbmMessage.ModemMessage.ProfileCountryListMultipleProfiles);
            }

            // Assigned only when the contents differ, so an unchanged dropdown raises no
            // notification.
            if (FilterDropdownList == null || !tempList.SequenceEqual(FilterDropdownList))
            {
                FilterDropdownList = tempList;
            }
        }

        /// <summary>
        /// Method used for integrate all events.
        /// </summary>
        private void InitEvents()
        {
            ProfileList.SelectionChanged += OnProfileListSelectionChanged;
            Device.ModuleStateUpdated += OnDeviceModuleStateUpdated;
            // Each device event is registered first, and then notification is started for it.
            Device.Interface.RegisterCallback(Calvalin.MBM.EventType.PROFILE_STATUS_CHANGED, OnProfileStatusChangedEvent);
            Device.Interface.StartNotify(Calvalin.MBM.EventType.PROFILE_STATUS_CHANGED);

            Device.Interface.RegisterCallback(Calvalin.MBM.EventType.SIM_INSERTED, OnSIMInsertedEvent);
            Device.Interface.StartNotify(Calvalin.MBM.EventType.SIM_INSERTED);
        }

        /// <summary>
        /// Creates the profile list filtered by the current filter.
        /// </summary>
        /// <returns></returns>
        private List<CustomProfile> CreateNewProfileList()
        {
            // Update profile list
            List<CustomProfile> filteredProfileList = new List<CustomProfile>();

            // Filter out profiles from the list
            foreach (CustomProfile cp in m_profileList)
            {
                // Null entries are left out under every filter.
                if (cp != null)
                {
                    // Inside the switch, continue drops the profile and break keeps it.
                    switch (CurrentProfileListFilter)
                    {
                        case ProfileFilterType.PREINSTALLED:
                            // PREINSTALLED keeps profiles with an ID of 0 or below, which includes
                            // unsaved -1 entries.
                            if (cp.ID > 0)
                            {
                                continue;
                            }
                            break;

                        // USERCREATED keeps every profile whose ID is not 0, which also includes
                        // unsaved -1 entries.
                        case ProfileFilterType.USERCREATED:
                            if (cp.ID == 0)
                            {
                                continue;
                            }
                            break;

                        case ProfileFilterType.COUNTRY:
                            {
                                string countryName = "";
                                // CountryListSelectedValue is the localized key, and the value
                                // found is the normalized name. Example: the key for Sweden maps
                                // to 'sweden', and a profile whose Country is ' Sweden' normalizes
                                // to 'sweden' and stays.
                                bool ret = CountryList.TryGetValue(CountryListSelectedValue, out countryName);
                                // An unknown or unselected key, or a profile with no country,
                                // drops the profile, so the country filter shows nothing until a
                                // known country is chosen.
                                if (!ret || countryName == "" || cp.Country == "")
                                {
                                    continue;
                                }

                                if (NormalizeCountryName(cp.Country) != countryName)
                                {
                                    continue;
                                }
                            }
                            break;

                        case ProfileFilterType.MULTIPLE:
                            {
                                // Keeps profiles whose exact name and APN equal those of an entry
                                // in MultipleProfilesList.
                                if (!(from p in MultipleProfilesList
                                     where (p.ProfileName == cp.ProfileName) && (p.APN == cp.APN)
                                     select p).Any())
                                {
                                    continue;
                                }
                            }
                            break;

                        case ProfileFilterType.ALL:
                            // Fall through.
                        default:
                            break;
                    }

                    filteredProfileList.Add(cp);
                }
            }

            return filteredProfileList;
        }
        /// <summary>
        /// Updates profile list with null value
        /// </summary>
        private void UpdateProfileListFrontEnd()
        {
            // null cannot convert to int, so this call resolves to the CustomProfile overload,
            // which then selects CurrentProfile.
            UpdateProfileListFrontEnd(null);
        }
        /// <summary>
        /// Updates profile list with an index
        /// </summary>
        /// <param name="index">Index selected</param>
        private void UpdateProfileListFrontEnd(int index)
        {
            // The index refers to a position in the freshly filtered list.
            List<CustomProfile> filteredProfileList = CreateNewProfileList();
            ProfileList.UpdateObservableList(filteredProfileList, index);
        }
        /// <summary>
        /// Updates profile list with the currently selected profile
        /// </summary>
        /// <param name="selectedItem">Selected profile</param>
        private void UpdateProfileListFrontEnd(CustomProfile selectedItem)
        {
            List<CustomProfile> filteredProfileList = CreateNewProfileList();

            CustomProfile selectObjectsToUpdate = selectedItem;
            if (selectedItem == null)
            {
                // With no explicit selection, the current device profile is selected.
                selectObjectsToUpdate = CurrentProfile;
            }

            ProfileList.UpdateObservableList(filteredProfileList, selectObjectsToUpdate);
        }
        /// <summary>
        /// Method used for normalize all country name.
        /// </summary>
        /// <param name="countryName"></param>
        /// <returns></returns>
        private string NormalizeCountryName(string countryName)
        {
            // Null and empty give an empty string, which never matches a country in the filter.
            if (countryName == null || countryName == "")
            {
                return "";
            }

            // Example: ' United Kingdom ' is trimmed to 'United Kingdom', loses its space to
            // become 'UnitedKingdom', and is lowercased to 'unitedkingdom', the form used by the
            // switch in FillCountryList.
            string temp = countryName.Trim();
            bool isReady = temp.Length == 0;
            // Each pass removes the first space and rescans from the start; a pass that reaches
            // the last character without a space ends the loop. Only the space character is
            // removed, so tabs inside the name stay.
            while (!isReady)
            {
                char[] tempChars = temp.ToCharArray();
                for (int i = 0; i < tempChars.Length; i++)
                {
                    if (tempChars[i] == ' ')
                    {
                        temp = temp.Remove(i, 1); break;
                    }
                    else if (i == tempChars.Length - 1)
                    {
                        isReady = true;
                    }
                }
            }
            // ToLower without arguments uses the current culture.
            temp = temp.ToLower();
            return temp;
        }

        /// <summary>
        /// Method used for check if a profile exist in the profile list
        /// </summary>
        /// <param name="custProf">Profile to search</param>
        /// <returns></returns>
        private bool CustomProfileExists(CustomProfile custProf)
        {
            // A profile with a null name or APN never matches.
            if (custProf == null || custProf.APN == null || custProf.ProfileName == null)
            {
                return false;
            }

            // Compares trimmed name and APN. Every list entry must have a non-null ProfileName and
            // APN, or Trim throws.
            return (from p in m_profileList
                    where p.ProfileName.Trim() == custProf.ProfileName.Trim() &&
                    p.APN.Trim() == custProf.APN.Trim()
                    select p).Any<CustomProfile>();
        }

        /// <summary>
        /// Fills the country list from the countries of the profiles.
        /// Localized country name saved as key in the sorted dictionary
        /// Normalized country name saved as value in the sorted dictionary
        /// </summary>
        private void FillCountryList()
        {
            // Runs on the main thread. The existing dictionary is cleared and refilled, so the
            // CountryList setter and its notification are not involved.
            Calvalin.Mbm.MbmFramework.Thread.ExecuteOnMainThread(() =>
            {
                CountryList.Clear();

                foreach (CustomProfile cp in m_profileList)
                {
                    // Profiles without a country add nothing.
                    if (cp.Country != null && cp.Country != "")
                    {
                        string normalCountryName = NormalizeCountryName(cp.Country);
                        string localCountryName = "";
                        // Maps each known normalized name to its localized text; the case labels
                        // are lowercase with no spaces, matching NormalizeCountryName output.
                        switch (normalCountryName)
                        {
                            case "unitedarabemirates":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryUnitedArabEmirates;
                                break;

                            case "albania":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryAlbania;
                                break;

                            case "armenia":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryArmenia;
                                break;

                            case "argentina":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryArgentina;
                                break;

                            case "austria":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryAustria;
                                break;

                            case "australia":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryAustralia;
                                break;
                            
                            case "azerbaijan":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryAzerbaijan;
                                break;

                            case "belgium":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryBelgium;
                                break;

                            case "bulgaria":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryBulgaria;
                                break;

                            case "bahrain":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryBahrain;
                                break;

                            case "brunei":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryBrunei;
                                break;

                            case "bolivia":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryBolivia;
                                break;

                            case "brazil":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryBrazil;
                                break;

                            case "belarus":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryBelarus;
                                break;

                            case "belize":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryBelize;
                                break;

                            case "canada":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryCanada;
                                break;

                            case "caribbean":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryCaribbean;
                                break;

                            case "switzerland":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountrySwitzerland;
                                break;

                            case "chile":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryChile;
                                break;

                            case "china":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryChina;
                                break;

                            case "colombia":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryColombia;
                                break;

                            case "costarica":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryCostaRica;
                                break;

                            case "czechrepublic":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryCzechRepublic;
                                break;

                            case "germany":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryGermany;
                                break;

                            case "denmark":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryDenmark;
                                break;

                            case "dominicanrepublic":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryDominicanRepublic;
                                break;

                            case "algeria":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryAlgeria;
                                break;

                            case "ecuador":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryEcuador;
                                break;

                            case "estonia":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryEstonia;
                                break;

                            case "egypt":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryEgypt;
                                break;

                            case "spain":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountrySpain;
                                break;

                            case "finland":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryFinland;
                                break;

                            case "faroeislands":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryFaroeIslands;
                                break;

                            case "france":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryFrance;
                                break;

                            case "unitedkingdom":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryUnitedKingdom;
                                break;

                            case "georgia":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryGeorgia;
                                break;

                            case "greece":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryGreece;
                                break;

                            case "guatemala":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryGuatemala;
                                break;

                            case "hongkongsar":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryHongKongSAR;
                                break;

                            case "honduras":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryHonduras;
                                break;

                            case "croatia":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryCroatia;
                                break;

                            case "hungary":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryHungary;
                                break;

                            case "indonesia":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryIndonesia;
                                break;

                            case "ireland":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryIreland;
                                break;

                            case "israel":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryIsrael;
                                break;

                            case "india":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryIndia;
                                break;

                            case "iraq":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryIraq;
                                break;

                            case "iran":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryIran;
                                break;

                            case "iceland":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryIceland;
                                break;

                            case "italy":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryItaly;
                                break;

                            case "jamaica":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryJamaica;
                                break;

                            case "jordan":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryJordan;
                                break;

                            case "japan":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryJapan;
                                break;

                            case "kenya":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryKenya;
                                break;

                            case "kyrgyzstan":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryKyrgyzstan;
                                break;

                            case "korea":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryKorea;
                                break;

                            case "kuwait":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryKuwait;
                                break;

                            case "kazakhstan":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryKazakhstan;
                                break;

                            case "lebanon":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryLebanon;
                                break;

                            case "lesotho":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryLesotho;
                                break;

                            case "liechtenstein":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryLiechtenstein;
                                break;

                            case "lithuania":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryLithuania;
                                break;

                            case "luxembourg":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryLuxembourg;
                                break;

                            case "latvia":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryLatvia;
                                break;

                            case "libya":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryLibya;
                                break;

                            case "morocco":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryMorocco;
                                break;

                            case "monaco":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryMonaco;
                                break;

                            case "fyrom":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryFYROM;
                                break;

                            case "mongolia":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryMongolia;
                                break;

                            case "macaosar":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryMacaoSAR;
                                break;

                            case "maldives":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryMaldives;
                                break;

                            case "mexico":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryMexico;
                                break;

                            case "malaysia":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryMalaysia;
                                break;

                            case "nicaragua":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryNicaragua;
                                break;

                            case "norway":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryNorway;
                                break;

                            case "newzealand":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryNewZealand;
                                break;

                            case "oman":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryOman;
                                break;

                            case "panama":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryPanama;
                                break;

                            case "peru":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryPeru;
                                break;

                            case "philippines":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryPhilippines;
                                break;

                            case "pakistan":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryPakistan;
                                break;

                            case "poland":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryPoland;
                                break;

                            case "puertorico":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryPuertoRico;
                                break;

                            case "portugal":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryPortugal;
                                break;

                            case "paraguay":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryParaguay;
                                break;

                            case "qatar":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryQatar;
                                break;

                            case "romania":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryRomania;
                                break;

                            case "russia":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryRussia;
                                break;

                            case "saudiarabia":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountrySaudiArabia;
                                break;

                            case "sweden":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountrySweden;
                                break;

                            case "singapore":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountrySingapore;
                                break;

                            case "slovenia":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountrySlovenia;
                                break;

                            case "slovakia":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountrySlovakia;
                                break;

                            case "elsalvador":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryElSalvador;
                                break;

                            case "syria":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountrySyria;
                                break;

                            case "thailand":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryThailand;
                                break;

                            case "tunisia":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryTunisia;
                                break;

                            case "turkey":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryTurkey;
                                break;

                            case "trinidadandtobago":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryTrinidadandTobago;
                                break;

                            case "taiwan":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryTaiwan;
                                break;

                            case "ukraine":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryUkraine;
                                break;

                            case "uruguay":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryUruguay;
                                break;

                            case "uzbekistan":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryUzbekistan;
                                break;

                            case "venezuela":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryVenezuela;
                                break;

                            case "vietnam":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryVietnam;
                                break;

                            case "yemen":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryYemen;
                                break;

                            case "southafrica":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountrySouthAfrica;
                                break;

                            case "zimbabwe":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryZimbabwe;
                                break;

                            case "fiji":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryFiji;
                                break;

                            case "netherlands":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryNetherlands;
                                break;

                            case "russianfederation":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryRussianFederation;
                                break;

                            case "sudan":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountrySudan;
                                break;

                            case "ghana":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryGhana;
                                break;

                            case "tanzania":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryTanzania;
                                break;

                            case "serbia(republicof)":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountrySerbiaRepublicof;
                                break;

                            case "congo":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryCongo;
                                break;

                            case "malta":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryMalta;
                                break;

                            case "unitedstatesofamerica":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryUnitedStatesofAmerica;
                                break;

                            case "macedonia":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryMacedonia;
                                break;

                            case "bangladesh":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryBangladesh;
                                break;

                            case "bosniaandherzegovina":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryBosniaandHerzegovina;
                                break;

                            case "botswanasafrica":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryBotswanaSAfrica;
                                break;

                            case "cameroon":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryCameroon;
                                break;

                            case "cyprus":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryCyprus;
                                break;

                            case "dubai":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryDubai;
                                break;
                            
                            case "guadeloupe(france)":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryGuadeloupeFrance;
                                break;

                            case "hongkong(prc)":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryHongKongPRC;
                                break;

                            case "macau(prc)":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryMacauPRC;
                                break;
                            
                            case "moldova":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryMoldova;
                                break;

                            case "montenegro":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryMontenegro;
                                break;

                            case "mozambique":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryMozambique;
                                break;

                            case "nigeria":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryNigeria;
                                break;

                            case "palestine":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryPalestine;
                                break;

                            case "reunion":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountryReunion;
                                break;

                            case "srilanka":
                                localCountryName = Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage.CountrySriLanka;
                                break;

                            // An unknown name is logged and uses the normalized name itself as the
                            // key, so it still appears in the list.
                            default:
                                localCountryName = normalCountryName;
                                Calvalin.Mbm.MbmFramework.Debug.Log( Severity.ERROR, "Unable to map profile country \"{0}\" to localized language", normalCountryName );
                                break;
                        }

                        // The first profile with a given localized name wins; a later normalized
                        // name with the same localized text is not added.
                        if ( normalCountryName != "" && localCountryName != "" && !CountryList.ContainsKey( localCountryName ) )
                        {
                            CountryList.Add( localCountryName, normalCountryName );
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Method used for check if the profile name is unique.
        /// </summary>
        /// <param name="custProf"></param>
        /// <returns></returns>
        private bool IsProfileNameUnique(CustomProfile custProf)
        {
            if (custProf == null)
            {
                return false;
            }

            // ProfileName must not be null, since it is trimmed before comparison.
            string profileNameToCheck = custProf.ProfileName.Trim();
            if (profileNameToCheck == "")
            {
                return false;
            }   // A profilename with only spaces is to be regarded as invalid.

            // Compares trimmed names against every other object in the list. The profile itself is
            // skipped by reference, so an entry already in m_profileList does not clash with
            // itself.
            foreach (CustomProfile cp in m_profileList.ToList<CustomProfile>())
            {
                if (cp != custProf && cp.ProfileName.Trim() == profileNameToCheck)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Method used for giving a profile a name that is unique in the profile list
        /// </summary>
        /// <param name="custProf">Profile to rename</param>
        /// <returns></returns>
        private bool FindUniqueProfileName(ref CustomProfile custProf)
        {
            if (custProf == null)
            {
                return false;
            }

            // The stored name is trimmed first, and the result is kept.
            custProf.ProfileName = custProf.ProfileName.Trim();
            if (custProf.ProfileName == "")
            {
                // An empty name becomes the default new-profile text.
                custProf.ProfileName = m_message.ProfileNewProfileDefaultName.Trim();
            }

            // Example: if 'Net' is taken it becomes 'Net #1'. If that is taken too, the ' #1'
            // suffix is found and removed and 'Net #2' is tried, and so on until the name is
            // unique.
            int numberCounter = 1;
            while (!IsProfileNameUnique(custProf))
            {
                #region If the profile name ends with " #<number>", replace the number with the next one
                // Looks for a ' #n' suffix with n from numberCounter to numberCounter+9, so a name
                // such as 'Net #5' continues with 'Net #6'.
                for (int i = numberCounter; i < numberCounter + 10; ++i)
                {
                    if (custProf.ProfileName.EndsWith(" #" + i))
                    {
                        numberCounter = i;
                        break;
                    }
                }

                // When a suffix was found it is stripped and the counter moves on; otherwise a
                // suffix is simply appended.
                if (custProf.ProfileName.EndsWith(" #" + numberCounter))
                {
                    int pos = custProf.ProfileName.Length - (" #" + numberCounter).Length;
                    custProf.ProfileName = custProf.ProfileName.Remove(pos);
                    numberCounter++;
                }
                #endregion

                custProf.ProfileName += " #" + numberCounter;
            }

            // Returns true whenever a profile was given, because the loop only ends once the name
            // is unique.
            return true;
        }

        /// <summary>
        /// Add a new profile for a selected profile
        /// </summary>
        /// <param name="selectedProfile">Profile that is to be added</param>
        /// <returns>True if OK, False otherwise.</returns>
        private bool AddNewClone(CustomProfile selectedProfile)
        {
            // Builds the device profile from the selection; apn2 and country are left unset.
            Calvalin.MBM.Profile profileToAdd = new Calvalin.MBM.Profile()
             {
                 id = selectedProfile.ID,
                 name = selectedProfile.Name,
                 password = selectedProfile.Password,
                 apn = selectedProfile.APN,
                 profileName = selectedProfile.ProfileName,
                 authenticationProtocols = selectedProfile.AuthenticationProtocols,
                 askForPwd = selectedProfile.AskForPassword,
                 dns1 = selectedProfile.DNS1,
                 dns2 = selectedProfile.DNS2,
                 staticIP = selectedProfile.staticIP
             };

            int retVal = 0;
            // AddProfile returns the new device profile ID and writes its error code into retVal.
            int error = Device.Interface.AddProfile(profileToAdd, ref retVal);

            // The clone is rebuilt from the selection and takes AddProfile's return value as its
            // own ID, before the error code is checked.
            bool cloneSuccess = ClonedProfile.CreateCloneOf(selectedProfile, error);

            if (cloneSuccess && retVal != 0)
            {
                MbmPresentation.UserMessage.Show(m_message.ProfileSaveWMCoreError + " " + Device.Interface.GetErrorMessage(retVal, ref retVal), m_message.Error, MbmMessageBoxButton.OK, MbmMessageBoxImage.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Method for check if there are profiles supporting MCC and MNC passed by parameters.
        /// </summary>
        /// <param name="mccAndMnc">The MccMnc we want to found.</param>
        /// <returns>The list of profiles finded for the MccMnc passed by parameter.</returns>
        private List<CsvProfile> GetProfilesMatchingMccAndMnc(string mccAndMnc)
        {
            List<CsvProfile> _listFinded = new List<CsvProfile>();

            // Null or empty input returns an empty list without reading the APN list.
            if (mccAndMnc != null && mccAndMnc != "")
            {
                List<CsvProfile> _profiles = Calvalin.Mbm.MbmFramework.Profile.GetMbnApnList();

                foreach (CsvProfile _csvProfile in _profiles)
                {
                    // Example: '12305' matches a CSV entry with MCC '123' and MNC 5 when that
                    // entry uses two-digit MNCs; with three-digit MNCs the matching input is
                    // '123005'.
                    string _mncCodeToCompare = mccAndMnc;

                    foreach (int _currentMnc in _csvProfile.MNCs)
                    {
                        string _mncCodeToMatch = _csvProfile.MCC + MncString(_currentMnc, _csvProfile.HasThreeDigitMNC);

                        if (_mncCodeToCompare.Equals(_mncCodeToMatch))
                        {
                            _listFinded.Add(_csvProfile);
                        }
                    }
                }
            }

            return _listFinded;      
        }

        /// <summary>
        /// Metodo for transform the MncCode.
        /// </summary>
        /// <param name="mnc">The current mnc.</param>
        /// <param name="p">Boolean for indicate if the mnc has 2 or 3 digits.</param>
        /// <returns></returns>
        ///
        private string MncString(int mnc, bool p)
        {
            string returned = mnc.ToString();
            // Prepends '0' until the string has 3 digits when p is true, or 2 otherwise; longer
            // numbers are left unchanged. Example: 7 with p false becomes '07'.
            for (int numDigits = p ? 3 : 2; returned.Length < numDigits; returned = '0' + returned) ;
            return returned;
        }
     
        #endregion

        #region ModelEvent

        /// <summary>
        /// Method used for update a matched profile and notify to attach model the event.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        public void FireMultipleProfileFound(object sender, Calvalin.MBM.ProfileStatusChangedEventArgs e)
        {
            // Only PROFILE_MATCHED events are passed on to the status handler; other statuses are
            // dropped here.
            if(e.ProfileStatus == Calvalin.MBM.ProfileStatus.PROFILE_MATCHED)
            {
                OnProfileStatusChangedEvent(sender, e);
            }
        }

        /// <summary>
        /// Model Event interface
        /// </summary>
        public event ModelEventHandler ModelEvent;

        /// <summary>
        /// Method used for fires the model events.
        /// </summary>
        /// <param name="message"></param>
        private void FireModelEvent(string message)
        {
            // Nothing happens when no handler is attached. The message string names the window to
            // open or close.
            if (ModelEvent != null)
            {
                ModelEvent(this, new ModelEventArgs(message));
            }
        }

        /// <summary>
        /// Method used when fires the profile status is changed.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        internal void OnProfileStatusChangedEvent(System.Object sender, Calvalin.MBM.ProfileStatusChangedEventArgs e)
        {
            // ErrorCode is cast to the device error enum only to make the log readable.
            Calvalin.Mbm.MbmFramework.Debug.Log(Severity.INFORMATIONAL, "ProfileStatus: {0} Error: {1}", e.ProfileStatus, (Calvalin.MBM.Errors)e.ErrorCode);

            if (e.ProfileStatus == Calvalin.MBM.ProfileStatus.PROFILE_MATCHED)
            {
                // Candidates are offered only when the SIM lock state is CARD_CONTENT.
                if (Device.SimLockState != Calvalin.MBM.LockType.CARD_CONTENT)
                {
                    return;
                }

                // Keeps a second PROFILE_MATCHED event from refilling the list or opening the
                // window again while it is shown.
                if (!IsShowingMultipleWindow)
                {
                    // Set before the lock is taken, so UpdateCustomProfilesFromConnectionProfiles
                    // leaves the list alone once it gets the lock.
                    IsShowingMultipleWindow = true;

                    lock (m_lockMultipleProfileUpdate)
                    {
                       int retVal = 0;
                       string apnCountry = "";
                       // The ICCID goes to the framework's AutomaticProfileSpecialCase. When it
                       // returns true, it has filled apnCountry with the string then matched as
                       // MCC plus MNC.
                       string apnIccId = Device.Interface.GetICCID(ref retVal);

                       if (Calvalin.Mbm.MbmFramework.Profile.AutomaticProfileSpecialCase(ref apnCountry, apnIccId))
                       {
                           List<CsvProfile> _profiles = GetProfilesMatchingMccAndMnc(apnCountry);

                           MultipleProfilesList.Clear();

                           foreach (CsvProfile _csvProfile in _profiles)
                           {
                               CustomProfile cp = ModelObjectFactory.Create<CustomProfile>();
                               // In this branch each candidate keeps the CSV entry's ID and
                               // carries only name, user name and APN.
                               cp.ID = _csvProfile.ID;
                               cp.Name = _csvProfile.UserName;
                               cp.APN = _csvProfile.APN;
                               cp.ProfileName = _csvProfile.ProfileName;

                               MultipleProfilesList.Add(cp);
                           }
                       }
                       else
                       {
                           MultipleProfilesList.Clear();

                           // Otherwise candidates come straight from the event's profiles, with
                           // all connection fields but no ID.
                           foreach (Calvalin.MBM.Profile p in e.Profiles)
                           {
                               CustomProfile cp = ModelObjectFactory.Create<CustomProfile>();
                               cp.AskForPassword = p.askForPwd;
                               cp.Name = p.name;
                               cp.Password = p.password;
                               cp.APN = p.apn;
                               cp.AuthenticationProtocols = p.authenticationProtocols;
                               cp.ProfileName = p.profileName;
                               cp.Country = p.country;
                               cp.DNS1 = p.dns1;
                               cp.DNS2 = p.dns2;
                               cp.staticIP = p.staticIP;

                               MultipleProfilesList.Add(cp);
                           }
                       }
                    }

                   // Raised after the lock is released.
                   FireModelEvent("OpenMultipleProfilesWindow");
                }
            }
            else if (e.ProfileStatus == Calvalin.MBM.ProfileStatus.STANDARD
                || e.ProfileStatus == Calvalin.MBM.ProfileStatus.CHOSEN_MANUALLY
                || e.ProfileStatus == Calvalin.MBM.ProfileStatus.PROVISIONING)
            {
                // Only the first profile in the event becomes the current profile.
                if (e.Profiles.Count > 0)
                {
                    CurrentProfile.ProfileName = e.Profiles[0].profileName;
                    CurrentProfile.APN = e.Profiles[0].apn;
                    CurrentProfile.ID = e.Profiles[0].id;
                    // A nonzero ID means a manually chosen profile; 0 means automatic.
                    ChoseProfileManual = (e.Profiles[0].id == 0) ? false : true;

                    FirePropertyChanged("HasProfileSelectionChanged");
                    FirePropertyChanged("HasNotSelectedCurrentProfile");
                }
                else
                {
                    Calvalin.Mbm.MbmFramework.Debug.Log(Severity.WARNING, "No profile Info recived");
                }
            }
            else
            {
                // Any other status clears the current profile and sets ID -1, which
                // HasProfileSelectionChanged treats as no change in automatic mode.
                CurrentProfile.ProfileName = "";
                CurrentProfile.APN = "";
                CurrentProfile.ID = -1;
                RaisePropertyChanged("HasProfileSelectionChanged");
                FirePropertyChanged("HasNotSelectedCurrentProfile");
                // NO_PROFILE switches to automatic; every other status in this branch sets manual
                // mode.
                if (e.ProfileStatus == Calvalin.MBM.ProfileStatus.NO_PROFILE)
                {
                    ChoseProfileManual = false;
                }
                else
                {
                    ChoseProfileManual = true;
                }
            }

            // This has been moved here to make it the last profile event in order to try make the auto-timing better
            if (e.ProfileStatus == Calvalin.MBM.ProfileStatus.PROVISIONING && e.Profiles.Count > 0)
            {
                // For PROVISIONING the first profile, with its device ID, is also added to the
                // list on the main thread, after the current profile was updated above.
                CustomProfile cp = ModelObjectFactory.Create<CustomProfile>();
                cp.ID = e.Profiles[0].id;
                cp.AskForPassword = e.Profiles[0].askForPwd;
                cp.Name = e.Profiles[0].name;
                cp.Password = e.Profiles[0].password;
                cp.APN = e.Profiles[0].apn;
                cp.AuthenticationProtocols = e.Profiles[0].authenticationProtocols;
                cp.ProfileName = e.Profiles[0].profileName;

                Calvalin.Mbm.MbmFramework.Thread.ExecuteOnMainThread(() =>
                {
                    AddProvisioningProfile(cp);
                });
            }
        }

        /// <summary>
        /// Method used if the SIM was inserted or removed,
        /// if SIM is removed the application must closed the multiple found window.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        void OnSIMInsertedEvent(object sender, Calvalin.MBM.SIMInsertedEventArgs e)
        {
            // Only removal matters; the multiple profiles window is closed if it was open.
            if (e.IsInserted == false)
            {
                if (IsShowingMultipleWindow)
                {
                    IsShowingMultipleWindow = false;
                    FireModelEvent("CloseMultipleProfilesWindow");
                }
            }
        }

        /// <summary>
        /// Method used if the Device state is updated.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        void OnDeviceModuleStateUpdated (object sender, ModuleStateUpdatedEventArgs e)
        {
            // A change from locked to unlocked reloads the whole component state from the device.
            if (Device.IsModuleStateFromLockedToUnlocked(e.NewValue, e.OldValue)) 
            {
                SyncronizeComponent();
            }
       
            else if (IsShowingMultipleWindow)
            {
                // When the module starts unlocking, locks or enters flight mode while candidates
                // are shown, the window is closed and the flag reset.
                if ((e.NewValue == ModuleState.UNLOCKING || e.NewValue == ModuleState.LOCKED || e.NewValue == ModuleState.FLIGHTMODE))
                {
                    IsShowingMultipleWindow = false;
                    FireModelEvent("CloseMultipleProfilesWindow");
                }
            }
        }

        /// <summary>
        /// Method used if the profile list selection is changed.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void OnProfileListSelectionChanged( object sender, EventArgs e )
        {
            // Every property derived from ProfileList.SelectedProfile is announced, so bound
            // controls evaluate it again.
            FirePropertyChanged( "SelectedProfileName" );
            FirePropertyChanged( "HasSelectedCustomProfile" );
            FirePropertyChanged( "HasNotSelectedCurrentProfile" );
            FirePropertyChanged("HasProfileSelected");
            FirePropertyChanged( "HasProfileSelectionChanged" );
        }
        #endregion
        #region ICommand interface

        /// <summary>
        /// Tells if the command can be executed.
        /// </summary>
        protected override bool mCanExecute
        {
            // Commands can always be executed; any checks happen inside the handlers.
            get { return true; }
        }

        /// <summary>
        /// Executes the specified command parameter.
        /// </summary>
        /// <param name="message">The command parameter.</param>
        protected override void HandleCommandExecute(string message)
        {
            // Each command string maps to one handler; unknown strings are only logged.
            switch (message)
            {
                case "DefaultProfile":
                    CommandDefaultProfile();
                    break;

                case "EditProfile":
                    CommandEditProfile();
                    break;

                case "CopyProfile":
                    CommandCopyProfile();
                    break;

                case "NewProfile":
                    CommandNewProfile();
                    break;

                case "SaveProfile":
                    CommandSaveProfile();
                    break;

                case "CancelEditProfile":
                    CommandCancelEditProfile();
                    break;

                case "DeleteProfile":
                    CommandDeleteEditProfile();
                    break;

                case "SetManuellProfileWhenMultipleFound":
                    CommandSetManuellProfileWhenMultipleFound();
                    break;

                case "ApplyProfileSelectionSettings":
                    CommandApplyProfileSelectionSettings();
                    break;

                case "ViewProfileCopy":
                    CommandCopyViewingProfile();
                    break;

                case "ViewProfileEdit":
                    CommandEditViewingProfile();
                    break;

                case "ImportProfile":
                    CommandImportProfile();
                    break;
                default:
                    Calvalin.Mbm.MbmFramework.Debug.Log(Severity.ERROR, "No such command string: {0}", message);
                    break;
            }
        }

        /// <summary>
        /// Method used for command import a profile.
        /// </summary>
        private void CommandImportProfile()
        {
            // Dialog from System.Windows.Forms; only a Cancel result stops the import at this
            // point.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "csv files (*.csv)|*.csv|All files (*.*)|*.*";

            DialogResult dr = ofd.ShowDialog();

            if (dr == DialogResult.Cancel)
            {
                return;
            }

            // EndsWith is case-sensitive here, so a file name ending in '.CSV' is rejected.
            if (!ofd.FileName.EndsWith(".csv"))
            {
                MbmPresentation.UserMessage.Show(m_message.WrongFileFormatText, m_message.WrongFileFormatHeader, MbmMessageBoxButton.OK, MbmMessageBoxImage.Error);
                return;
            }

            Calvalin.Mbm.MbmFramework.Debug.Log(Severity.INFORMATIONAL, "Start importing profiles. {0}.", ofd.FileName);

            string notImportedProfiles = "";
            string overwrittenProfiles = "";

            // The device reads the file itself. Afterwards notImportedProfiles and
            // overwrittenProfiles hold the names of skipped and replaced profiles.
            int retVal = Device.Interface.OpenImportedProfileList(ofd.FileName, ref notImportedProfiles, ref overwrittenProfiles);

            if (retVal != 0)
            {
                Calvalin.Mbm.MbmFramework.Debug.Log(Severity.ERROR, "Corrupt file. {0}.", ofd.FileName);

                MbmPresentation.UserMessage.Show(m_message.CorruptFileText, m_message.CorruptFileHeader, MbmMessageBoxButton.OK, MbmMessageBoxImage.Error);
                return;
            }

            Calvalin.Mbm.MbmFramework.Debug.Log(Severity.INFORMATIONAL, "Profiles imported.");

            bool showSuccesMessage = true;

            if (notImportedProfiles != "")
            {
                showSuccesMessage = false;
                string message = m_message.ProfileNotImportedText;
                string header = m_message.ProfileNotImportedHeader;

                // A comma in the returned names selects the plural text. Example: 'A,B' uses the
                // plural message and 'A' the singular one.
                if (notImportedProfiles.Contains(","))
                {
                    message = m_message.ProfilesNotImportedText;
                    header = m_message.ProfilesNotImportedHeader;
                }

                MbmPresentation.UserMessage.Show(message + " " + notImportedProfiles, header, MbmMessageBoxButton.OK, MbmMessageBoxImage.Information);
            }

            if (overwrittenProfiles != "")
            {
                string message = m_message.ProfileOverwrittenText;

                if (overwrittenProfiles.Contains(","))
                {
                    message = m_message.ProfilesOverwrittenText;
                }

                showSuccesMessage = false;
                MbmPresentation.UserMessage.Show(message + " " + overwrittenProfiles, m_message.ProfileImportHeader, MbmMessageBoxButton.OK, MbmMessageBoxImage.Information);
            }

            // The plain success message appears only when nothing was skipped or overwritten.
            if (showSuccesMessage)
            {
                MbmPresentation.UserMessage.Show(m_message.ProfileImportText, m_message.ProfileImportHeader, MbmMessageBoxButton.OK, MbmMessageBoxImage.Information);
            }

            // The list is reloaded from the device after every import the device accepted.
            UpdateProfileList();
        }

        /// <summary>
        /// Method for fires the event for edit the current profile.
        /// </summary>
        private void CommandEditViewingProfile()
        {
            CustomProfile cp = ProfileList.SelectedProfile;
            if (cp == null)
            {
                return;
            }

            // EditProfile puts the selection into edit mode and makes it
            // SelectedProfileInProfileList; the previous selection is remembered for cancelling.
            EditProfile(cp);
            m_previousSelectedProfile = ProfileList.SelectedProfile;
            ManageProfileWindowTitle = ProfileWindowModeType.EDIT;
        }

        /// <summary>
        /// Method for fires the event for copy the current profile.
        /// </summary>
        private void CommandCopyViewingProfile()
        {
            // Captured before NewProfile, which replaces SelectedProfileInProfileList with the
            // empty profile that CopyProfile then fills.
            CustomProfile originalCp = SelectedProfileInProfileList;
            if (originalCp == null)
            {
                return;
            }
            NewProfile();
            m_previousSelectedProfile = ProfileList.SelectedProfile;
            CopyProfile(originalCp);
            ManageProfileWindowTitle = ProfileWindowModeType.COPY;
        }

        /// <summary>
        /// Method for fires the event for apply the profile settings.
        /// </summary>
        private void CommandApplyProfileSelectionSettings() 
        {
            #region If auto selected
            // In automatic mode SetProfile sends 0. After success, any valid clone is deleted on
            // the device and released.
            if (!ChoseProfileManual)
            {
                bool ret = SetProfile( 0 );
                if ( ret && ClonedProfile.IsValid )
                {
                    Device.Interface.DeleteProfile(ClonedProfile.ID);
                    ClonedProfile.ReleaseClone();
                }
                FirePropertyChanged("HasNotSelectedCurrentProfile");
            }
            #endregion

            #region If manual selected
            else
            {
                CustomProfile selectedProf = ProfileList.SelectedProfile;
                if (selectedProf == null)
                {
                    return;
                }

                #region If profile is predefined
                // Positive IDs are set directly. On success, any previous clone is deleted from
                // the device.
                if (selectedProf.ID > 0)
                {
                    bool ret = SetProfile(selectedProf.ID);
                    if (ret && ClonedProfile.IsValid)
                    {
                        Device.Interface.DeleteProfile(ClonedProfile.ID);
                        ClonedProfile.ReleaseClone();
                    }
                    FirePropertyChanged("HasNotSelectedCurrentProfile");
                }
                #endregion

                #region If profile is user created
                else
                {
                    // The old clone's state is saved because AddNewClone replaces it.
                    bool oldProfileClonedIsValid = ClonedProfile.IsValid;
                    int oldProfileID = ClonedProfile.ID;

                    // An existing clone of this profile is reused; otherwise a new device profile
                    // is added for it.
                    if (!ClonedProfile.IsCloneOf(selectedProf))
                    {
                        bool success = AddNewClone(selectedProf);

                        if (!success)
                        {
                            return;
                        }
                    }

                    bool setResult = SetProfile(ClonedProfile.ID);

                    if (setResult == true)
                    {
                        // Example: with old clone ID 7 and new clone ID 8, device profile 7 is
                        // deleted once the device uses 8. When the clone was reused the IDs match
                        // and nothing is deleted.
                        if (oldProfileClonedIsValid == true && oldProfileID != ClonedProfile.ID)
                        {
                            Device.Interface.DeleteProfile(oldProfileID);
                        }
                    }
                    FirePropertyChanged("HasNotSelectedCurrentProfile");
                }
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Method for fires the event for copy the selected profile.
        /// </summary>
        private void CommandCopyProfile()
        {
            CustomProfile cp = ProfileList.SelectedProfile;
            if (cp == null)
            {
                return;
            }

            // NewProfile runs first so that CopyProfile writes into the new profile; the earlier
            // list selection is remembered for cancelling.
            NewProfile();
            m_previousSelectedProfile = ProfileList.SelectedProfile;
            CopyProfile(cp);
            ManageProfileWindowTitle = ProfileWindowModeType.COPY;

            FireModelEvent("OpenManageProfileWindow");
        }

        /// <summary>
        /// Method for fires the command operation for set the default profile.
        /// </summary>
        private void CommandDefaultProfile()
        {
            // Forcing automatic mode first makes the apply step send 0.
            ChoseProfileManual = false;
            CommandApplyProfileSelectionSettings();
        }

        /// <summary>
        /// Method used for set the command operation for manual profile selection.
        /// </summary>
        private void CommandSetManuellProfileWhenMultipleFound()
        {
            bool done = SetProfileAfterMutipleFound(SelectedMultipleProfile);

            if (done)
            {
                SelectedMultipleProfile = null;

                FireModelEvent("CloseMultipleProfilesWindow");
            }
        }

        /// <summary>
        /// Method for fires the command event for delete the profile.
        /// </summary>
        private void CommandDeleteEditProfile()
        {
            CustomProfile cp = ProfileList.SelectedProfile;
            if (cp == null)
            {
                return;
            }

            // Saved before deletion because the refresh afterwards selects by position.
            int selectedIndex = ProfileList.SelectedProfileIndex;

            bool ret = DeleteProfile(cp);

            if (ret == true)
            {
                int index = -1;
                // Clamps to the last entry when the deleted one was last. Example: of five
                // entries, index 4 is deleted and four remain, so index 3 is selected; an empty
                // list gives -1.
                if (selectedIndex >= ProfileList.ObservableList.Count)
                {
                    index = ProfileList.ObservableList.Count - 1;
                }
                else
                {
                    index = selectedIndex;
                }

                UpdateProfileListFrontEnd(index);
            }
        }

        /// <summary>
        /// Method for fires the command event of cancel an edit of a profile.
        /// </summary>
        private void CommandCancelEditProfile()
        {
            // Only raises the close event; no edit is rolled back here.
            FireModelEvent("CloseManageProfileWindow");
        }

        /// <summary>
        /// Method for fires the command event of save the profile.
        /// </summary>
        private void CommandSaveProfile()
        {
            CustomProfile cp = SelectedProfileInProfileList;
            if (cp == null)
            {
                return;
            }

            // Duplicate or blank names are rejected here with a warning, so on this path
            // SaveProfile does not need to rename the profile.
            if (!IsProfileNameUnique(cp))
            {
                MbmPresentation.UserMessage.Show(m_message.MessageBoxProfileNameExistsText,
                    m_message.MessageBoxMissingInformationHeader, MbmMessageBoxButton.OK, MbmMessageBoxImage.Warning);
                return;
            }

            SaveProfile(cp);
            // The saved profile is selected in the refreshed list.
            UpdateProfileListFrontEnd(cp);

            FireModelEvent("CloseManageProfileWindow");
        }

        /// <summary>
        /// Method for fires the command event of create a new profile.
        /// </summary>
        private void CommandNewProfile()
        {
            NewProfile();
            if (SelectedProfileInProfileList == null)
            {
                return;
            }

            // The list selection from before the new profile is remembered, so CancelProfile can
            // restore it.
            m_previousSelectedProfile = ProfileList.SelectedProfile;
            ManageProfileWindowTitle = ProfileWindowModeType.NEW;
            FireModelEvent("OpenManageProfileWindow");
        }

        /// <summary>
        /// Method for fires the command event of edit a profile.
        /// </summary>
        private void CommandEditProfile()
        {
            CustomProfile cp = ProfileList.SelectedProfile;
            if (cp == null)
            {
                return;
            }

            EditProfile(cp);
            m_previousSelectedProfile = ProfileList.SelectedProfile;
            ManageProfileWindowTitle = ProfileWindowModeType.EDIT;
            FireModelEvent("OpenManageProfileWindow");
        }
        #endregion

      }//CLASS
} //NAMESPACE
