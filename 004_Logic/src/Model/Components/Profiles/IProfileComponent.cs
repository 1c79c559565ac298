/*
 * Declares connection profiles. It holds a profile list and the current profile, plus a separate
 * list and selection for when several profiles match. Profiles are created, saved, edited, deleted
 * and cancelled one CustomProfile at a time. SetProfile picks a profile by numeric id and
 * SetProfileAfterMutipleFound picks one by object, and both return a bool.
 */
using System.Collections.Generic;
using System.Windows;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Framework;
using Calvalin.Mbm.ModelObject;
using Calvalin.Mbm.Modem;

namespace Calvalin.Mbm.ModelComponent
{
    internal interface IProfileComponent : IModelComponent
    {
        ProfileListObject ProfileList { get; }
        bool IsNotDefaultProfileSetting { get; set; }
        bool ChoseProfileManual { get; set; }
        bool HasProfileSelectionChanged { get; set; }
        bool IsShowingMultipleWindow { get; set; } 

        CustomProfile CurrentProfile { get; set; }
        CustomProfile SelectedMultipleProfile { get; set; }
        List<CustomProfile> MultipleProfilesList { get; set; }

        /// <summary>
        /// Bool-keyed, so it holds at most two entries, one for true and one for false.
        /// </summary>
        Dictionary<bool, string> AutoManualSelectionList { get; set;}

        void CancelProfile(CustomProfile customProfile);

        bool SetProfile(int profileID);
        bool SetProfileAfterMutipleFound(CustomProfile cp);

        void NewProfile();

        void SaveProfile(CustomProfile customProfile);
        
        /// <summary>
        /// Raises the property changed.
        /// </summary>
        /// <param name="name">The name.</param>
        void RaisePropertyChanged(string name);

        void RejectChanges();

        bool DeleteProfile(CustomProfile customProfile);

        void EditProfile(CustomProfile customProfile);

        /// <summary>
        /// Takes MCC and MNC as a single string, the same form that ISimComponent.MCCandMNC holds.
        /// </summary>
        void UpdateCustomProfilesFromConnectionProfiles(string mccAndMnc);

        void UpdateProfileList();
        void AddProvisioningProfile(CustomProfile cp);

        ProfileWindowModeType ManageProfileWindowTitle { get; set; }        
               
        void RejectManageProfileChanges();

        /// <summary>
        /// Has the (sender, event args) shape of an event handler, so it can be subscribed directly
        /// to an event with ProfileStatusChangedEventArgs.
        /// </summary>
        void FireMultipleProfileFound(object sender, MBM.ProfileStatusChangedEventArgs e);

        CustomProfile SelectedProfileInProfileList { get; set; }
    }
}
