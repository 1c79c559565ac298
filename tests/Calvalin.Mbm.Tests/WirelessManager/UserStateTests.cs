/*
 * Checks the About, help and exit commands of UserState. OpenAbout and CopyAboutWindowToClipboard
 * are passed on as model events of the same names, in order, and the device and SIM details must
 * equal the modem's first-state values. The help test builds the help index path from the
 * application path and the current language, creates an empty index file for it and checks the
 * page chosen for the Usage tab. Exit must raise only an Exit event. Its finally block resets the
 * tab and deletes the file.
 */
using System.Collections.Generic;
using System.IO;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Model;
using Xunit;

namespace Calvalin.Mbm.Tests.WirelessManager
{
    public class UserStateTests
    {
        public UserStateTests()
        {
            TestEnvironment.Use();
        }

        [Fact]
        public void AboutShowsTheModuleAndSubscriber()
        {
            IWirelessManagerModel model = WirelessManagerFixture.Model;
            List<string> events = new List<string>();
            ModelEventHandler handler = (sender, e) => events.Add(e.Message);
            model.ModelEvent += handler;
            try
            {
                model.UserState.Execute("OpenAbout");
                model.UserState.Execute("CopyAboutWindowToClipboard");
                Assert.Equal(new[] { "OpenAbout", "CopyAboutWindowToClipboard" }, events);
                // The About window's values come from these properties, so they are checked
                // against what the modem reports in its first state.
                Assert.Equal("F5521gw", model.Device.Model);
                Assert.Equal("R1A", model.Device.Version);
                Assert.Equal("354768040123456", model.Device.SerialNumber);
                Assert.Equal("R2A07", model.Device.FirmwareVersion);
                Assert.Equal("240011234567890", model.SIM.IMSI);
                Assert.Equal("89460123456789012345", model.SIM.ICCID);
                Assert.Equal("+46701234567", model.SIM.PhoneNumber);
                Assert.Equal("+46701000000", model.SIM.ServiceCenter);
            }
            finally
            {
                model.ModelEvent -= handler;
            }
        }

        [Fact]
        public void HelpOpensTheChapterOfTheTabAndExitIsPassedOn()
        {
            IWirelessManagerModel model = WirelessManagerFixture.Model;
            string language = ((Calvalin.Mbm.Message.Message)model.Message).GetCurrentLanguageName();
            // Nothing is inserted between ApplicationPath and the language name, so
            // ApplicationPath must end with a separator for this to form the path that ShowHelp
            // builds.
            string index = MbmFramework.FileSystem.ApplicationPath + language + "\\index.html";
            // Creates the index file that the help path points to; finally deletes it again.
            File.WriteAllText(index, string.Empty);
            List<string> events = new List<string>();
            ModelEventHandler handler = (sender, e) => events.Add(e.Message);
            model.ModelEvent += handler;
            try
            {
                model.UserState.SelectedGUITab = (int)WMGuiTabs.Usage;
                model.MbmSystem.Execute("ShowHelp_WirelessManager");
                // The page query follows SelectedGUITab: with the Usage tab selected, the expected
                // help target is the index with this page appended.
                Assert.Equal(index + "?page=D003192", TestEnvironment.UserMessage.HelpFile);

                model.UserState.Execute("Exit");
                Assert.Equal(new[] { "Exit" }, events);
            }
            finally
            {
                model.ModelEvent -= handler;
                // The tab goes back to 0 so later tests start on the first tab.
                model.UserState.SelectedGUITab = 0;
                File.Delete(index);
            }
        }
    }
}
