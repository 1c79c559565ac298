/*
 * Exercises the model's profile commands and checks their effect on the profiles stored on the
 * modem, read back through ModemProfiles. NewChooseEditCopyAutomaticAndDelete takes one profile
 * through creation, manual choice, editing, copying, the return to the default profile and
 * deletion, recording model events to see which windows open and close.
 * ChoiceAmongSeveralMatchingProfiles makes the modem report two matching profiles and checks that
 * the user's pick becomes the current profile. Both tests answer dialogs Yes and remove their
 * event handler in finally; the second also restores the default profile and deletes the profile
 * it added.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.ModelObject;
using Calvalin.MBM;
using Xunit;

namespace Calvalin.Mbm.Tests.WirelessManager
{
    using Profile = Calvalin.MBM.Profile;

    public class ProfileTests
    {
        public ProfileTests()
        {
            TestEnvironment.Use();
        }

        private static List<Profile> ModemProfiles()
        {
            int error = 0;
            // Cast<Profile> lets LINQ run over the list the modem returns, and the result is
            // turned into a List so callers can use Find on it.
            return WirelessManagerFixture.Modem.GetProfileList(ref error).Cast<Profile>().ToList();
        }

        private static void Delete(IWirelessManagerModel model, string profileName)
        {
            // The profile is found by its display name in the model's observable list, not on the
            // modem, so the model list must already hold it.
            model.Profile.ProfileList.SelectedProfile = model.Profile.ProfileList.ObservableList.Find(p => p.ProfileName == profileName);
            model.Profile.Execute("DeleteProfile");
        }

        [Fact]
        public void NewChooseEditCopyAutomaticAndDelete()
        {
            IWirelessManagerModel model = WirelessManagerFixture.Model;
            List<string> events = new List<string>();
            ModelEventHandler handler = (sender, e) => events.Add(e.Message);
            model.ModelEvent += handler;
            TestEnvironment.UserMessage.ShowReturnValue = MbmDialogResult.Yes;
            try
            {
                model.Profile.Execute("NewProfile");
                // NewProfile leaves the new profile selected. The test edits that object directly,
                // and SaveProfile then writes it to the modem.
                CustomProfile created = model.Profile.SelectedProfileInProfileList;
                created.ProfileName = "Office";
                created.APN = "office.apn";
                model.Profile.Execute("SaveProfile");
                // The sequence must be exactly these two events in this order: NewProfile opens
                // the manage window and SaveProfile closes it, with no other model event in
                // between.
                Assert.Equal(new[] { "OpenManageProfileWindow", "CloseManageProfileWindow" }, events);
                Assert.Contains(ModemProfiles(), p => p.id == created.ID && p.apn == "office.apn");

                // Setting the manual-choice flag and the selected profile has no effect until
                // ApplyProfileSelectionSettings runs, which makes the selected profile current.
                model.Profile.ChoseProfileManual = true;
                model.Profile.ProfileList.SelectedProfile = created;
                model.Profile.Execute("ApplyProfileSelectionSettings");
                Assert.Equal(created.ID, model.Profile.CurrentProfile.ID);

                model.Profile.ProfileList.SelectedProfile = created;
                model.Profile.Execute("EditProfile");
                created.APN = "office2.apn";
                model.Profile.Execute("SaveProfile");
                // Editing and saving the profile that is current also updates CurrentProfile, not
                // only the stored copy.
                Assert.Equal("office2.apn", model.Profile.CurrentProfile.APN);

                model.Profile.ProfileList.SelectedProfile = created;
                model.Profile.Execute("CopyProfile");
                model.Profile.Execute("SaveProfile");
                // The copy is saved under the source name with " #1" appended and keeps the edited
                // APN, office2.apn.
                Assert.Contains(ModemProfiles(), p => p.profileName == "Office #1" && p.apn == "office2.apn");

                // DefaultProfile makes profile ID 0 current again and clears the manual-choice
                // flag.
                model.Profile.Execute("DefaultProfile");
                Assert.Equal(0, model.Profile.CurrentProfile.ID);
                Assert.False(model.Profile.ChoseProfileManual);

                Delete(model, "Office #1");
                Delete(model, "Office");
                // After both deletions the modem must hold only profile 0, so the test leaves the
                // profile list as it expects to find it.
                Assert.Equal(new[] { 0 }, ModemProfiles().Select(p => p.id));
            }
            finally
            {
                model.ModelEvent -= handler;
            }
        }

        [Fact]
        public void ChoiceAmongSeveralMatchingProfiles()
        {
            IWirelessManagerModel model = WirelessManagerFixture.Model;
            List<string> events = new List<string>();
            ModelEventHandler handler = (sender, e) => events.Add(e.Message);
            model.ModelEvent += handler;
            TestEnvironment.UserMessage.ShowReturnValue = MbmDialogResult.Yes;
            try
            {
                // The model reacts while FindMultipleProfiles runs, so the window event and the
                // two list entries are checked without waiting.
                WirelessManagerFixture.Modem.FindMultipleProfiles(new[]
                {
                    new Profile { profileName = "Mobile Internet", apn = "internet.calvalin.se" },
                    new Profile { profileName = "Mobile Business", apn = "business.calvalin.se" },
                });
                Assert.Contains("OpenMultipleProfilesWindow", events);
                Assert.Equal(2, model.Profile.MultipleProfilesList.Count);

                // Index 1 is the second profile passed in, the one whose APN is asserted below.
                model.Profile.SelectedMultipleProfile = model.Profile.MultipleProfilesList[1];
                model.Profile.Execute("SetManuellProfileWhenMultipleFound");
                Assert.Contains("CloseMultipleProfilesWindow", events);
                Assert.Equal("business.calvalin.se", model.Profile.CurrentProfile.APN);
                Assert.True(model.Profile.ChoseProfileManual);
            }
            finally
            {
                model.ModelEvent -= handler;
                // The test first returns to the default profile, then deletes the added profile
                // straight on the modem. UpdateProfileList then brings the model's list in line
                // with the modem.
                model.Profile.Execute("DefaultProfile");
                WirelessManagerFixture.Modem.DeleteProfile(ModemProfiles().Find(p => p.profileName == "Mobile Business").id);
                model.Profile.UpdateProfileList();
            }
        }
    }
}
