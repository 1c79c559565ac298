/*
 * Drives the customization tool's view handler and project through the shared factories, then
 * checks what they changed. The preview test installs mock models and components with UseMocks,
 * sets named preview states and reads the mocks back. Dispose clears all twelve registrations
 * after every test, whether or not that test used them. The language test switches the previews'
 * shared language and then puts English back. The branding test writes branding files into a test
 * folder, saves one branding with its networks and then removes it, checking the operator mapping
 * file and the branding files on disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.Model.Mock;
using Calvalin.Mbm.ModelComponent;
using Calvalin.Mbm.ModelComponent.Customization;
using Calvalin.Mbm.ModelComponent.Mock;
using Calvalin.Mbm.ModelObject;
using Calvalin.Mbm.ModelObject.Customization;
using Calvalin.MBM;
using Xunit;

namespace Calvalin.Mbm.Tests.Customization
{
    /// <summary>
    /// The customization tool's jobs as its window drives them, on the project's mocks as CustomizationApplication
    /// installs them (here the ones the previews read); the programs' own components and models are put back after
    /// each test. Loading a branding and the screen shots need WPF (images, XAML, window capture) and are not run here.
    /// </summary>
    public class CustomizationTests : IDisposable
    {
        public CustomizationTests()
        {
            // Prepares the shared test environment; xUnit builds a new instance of the class for
            // each test, so this runs once per test.
            TestEnvironment.Use();
        }

        /// <summary>
        /// The mocks the previews read, only for the test that shows them: the programs' components that other tests
        /// started hear global events (a language switch) and read through the factory, so they must not meet these.
        /// </summary>
        private static void UseMocks()
        {
            ModelComponentFactory.SetInstance<IDeviceComponent>(new DeviceComponentMock());
            ModelComponentFactory.SetInstance<IModemUserStateComponent>(new ModemUserStateComponentMock());
            ModelComponentFactory.SetInstance<IMessageStoreComponent>(new MessageStoreComponentMock());
            ModelComponentFactory.SetInstance<IGpsConfigObject>(new GpsConfigMock());
            ModelComponentFactory.SetInstance<IPositioningModeSettings>(new PositioningModeSettingsMock());
            ModelComponentFactory.SetInstance<IPositioningUserState>(new PositioningUserStateMock());
            ModelComponentFactory.SetInstance<IPositioningControl>(new PositioningControlMock());
            ModelComponentFactory.SetInstance<ISuplEventHandler>(new SuplEventHandlerMock());
            ModelComponentFactory.SetInstance<IDeviceCertification>(new DeviceCertificationMock());
            // The three models go through ModelFactory and the nine components and objects above
            // go through ModelComponentFactory; Dispose clears the same twelve types.
            ModelFactory.SetInstance<IWirelessManagerModel>(new ModemModelMock());
            ModelFactory.SetInstance<IMessagingModel>(new MessagingModelMock());
            ModelFactory.SetInstance<IPositioningModel>(new PositioningModelMock());
        }

        public void Dispose()
        {
            // Every type that UseMocks sets is set to null here, so no mock stays registered into
            // the next test; a type added to UseMocks needs its line here too.
            ModelComponentFactory.SetInstance<IDeviceComponent>(null);
            ModelComponentFactory.SetInstance<IModemUserStateComponent>(null);
            ModelComponentFactory.SetInstance<IMessageStoreComponent>(null);
            ModelComponentFactory.SetInstance<IGpsConfigObject>(null);
            ModelComponentFactory.SetInstance<IPositioningModeSettings>(null);
            ModelComponentFactory.SetInstance<IPositioningUserState>(null);
            ModelComponentFactory.SetInstance<IPositioningControl>(null);
            ModelComponentFactory.SetInstance<ISuplEventHandler>(null);
            ModelComponentFactory.SetInstance<IDeviceCertification>(null);
            ModelFactory.SetInstance<IWirelessManagerModel>(null);
            ModelFactory.SetInstance<IMessagingModel>(null);
            ModelFactory.SetInstance<IPositioningModel>(null);
        }

        [Fact]
        public void PreviewStatesSetTheMockedModels()
        {
            UseMocks();
            // The view handler is fetched after the mocks are in, and the asserts below read those
            // same mocks back from ModelFactory.
            ViewHandler views = ModelComponentFactory.GetInstance<ViewHandler>();
            string modemEvent = null;
            // Records the message of the modem preview's event; the state change below is expected
            // to raise one carrying WM;Status.
            ModelEventHandler handler = (sender, e) => modemEvent = e.Message;
            views.Modem.ModelEvent += handler;
            // The handler is removed in finally, so the preview keeps no reference to this test's
            // closure even if the setter throws.
            try
            {
                // Choosing the SIMLockedPuk state is expected to put the modem mock into a PUK
                // lock with the module locked.
                views.Modem.WMState = views.Modem.WMStates["SIMLockedPuk"];
            }
            finally
            {
                views.Modem.ModelEvent -= handler;
            }
            IWirelessManagerModel modem = ModelFactory.GetInstance<IWirelessManagerModel>();
            Assert.Equal("WM;Status", modemEvent);
            Assert.Equal(LockType.LockPuk, modem.Device.SimLockState);
            Assert.Equal(ModuleState.Locked, modem.Device.ModuleState);

            // The messaging preview's Trash state makes the trash folder of the mocked SMS list
            // active.
            views.Messaging.SMSState = views.Messaging.SMSStates["Trash"];
            Assert.True(ModelFactory.GetInstance<IMessagingModel>().SMSList.IsTrashFolderActive);

            // The network-assisted settings state maps to the MsBased mode and selects tab index 2
            // in the positioning user state.
            views.Positioning.GPSState = views.Positioning.GPSStates["SettingsModeNetworkAssisted"];
            IPositioningModel gps = ModelFactory.GetInstance<IPositioningModel>();
            Assert.Equal(GPSMode.MsBased, gps.Configuration.Mode.SelectedGpsMode);
            Assert.Equal(2, gps.UserState.SelectedGuiTab);
        }

        [Fact]
        public void ThePreviewLanguageIsSwitchedForAllThreeProducts()
        {
            // UseMocks is not called here, so the switch reaches the programs' own registrations.
            ViewHandler views = ModelComponentFactory.GetInstance<ViewHandler>();
            // One entry per language: English's other names do not come twice.
            Assert.Equal(29, views.Languages.Count);
            try
            {
                // Setting the language through the view handler switches the current language of
                // all three programs' message sources at once.
                views.Language = views.Languages["de"];
                Assert.Equal(SupportedLanguages.DE, MbmPresentation.MbmMessage.ModemMessage.GetCurrentLanguage());
                Assert.Equal(SupportedLanguages.DE, MbmPresentation.MbmMessage.MessagingMessage.GetCurrentLanguage());
                Assert.Equal(SupportedLanguages.DE, MbmPresentation.MbmMessage.PositioningMessage.GetCurrentLanguage());
            }
            finally
            {
                // English is restored in finally because the language is global, and later tests,
                // such as the message text test, expect English strings.
                views.Language = SupportedLanguages.EN;
            }
        }

        [Fact]
        public void AnOperatorsNetworksAreSavedInTheOperatorMappingAndDeletedWithItsBranding()
        {
            // The folder is created if missing and both branding files are rewritten on each run,
            // so the test starts from a known state.
            string folder = Path.Combine(TestEnvironment.DataPath, "CustomizationProject");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Acme.cust.xml"), "<Customization />");
            File.WriteAllText(Path.Combine(folder, "Other.cust.xml"), "<Customization />");
            CustomizationProject project = ModelComponentFactory.GetInstance<CustomizationProject>();
            // With RootPath pointing at the folder, saving and removing below read and write
            // OM.xml and the .cust.xml files there.
            project.RootPath = folder;

            Branding acme = ModelObjectFactory.Create<Branding>();
            acme.Name = "Acme";
            acme.Folder = "Acme";
            acme.AddImsiRef(Network(240, 5, false));
            // A network that is added and then removed must not reach the mapping; only 240/5 and
            // 310/150 appear in the saved Operator.
            ImsiRef removed = Network(240, 7, false);
            acme.AddImsiRef(removed);
            acme.RemoveImsiRef(removed);
            acme.AddImsiRef(Network(310, 150, true));
            // a font size and a yes/no value that do not parse stay invalid and are not saved
            CustomizationProperty fontSize = acme.CustomizationProperties.Where(p => p.PropertyGroup != null)
                .SelectMany(p => p.PropertyGroup).Single(p => p.PropertyName == "GenericAppTitleFontSize");
            // The font size was looked up inside the property groups and the image flag among the
            // top-level properties; Single throws if a name is missing or appears twice.
            CustomizationProperty useImage = acme.CustomizationProperties.Single(p => p.PropertyName == "UseImageAsMainBackground");
            fontSize.CustLevel = useImage.CustLevel = CustomizationProperty.CustomLevel.Operator;
            fontSize.Value = "twelve";
            useImage.Value = "maybe";
            Assert.False(fontSize.IsValid || useImage.IsValid);
            // Saving twice must still leave exactly one Operator element in OM.xml, which the
            // Single call below enforces.
            acme.SaveBranding();
            acme.SaveBranding();
            XElement saved = XElement.Load(Path.Combine(folder, "Acme.cust.xml"));
            Assert.Null(saved.Element("GenericAppTitleFontSize"));
            Assert.Null(saved.Element("UseImageAsMainBackground"));

            XElement mapping = XElement.Load(Path.Combine(folder, "OM.xml"));
            XElement acmeElement = mapping.Elements("Operator").Single();
            Assert.Equal("Acme", acmeElement.Attribute("Folder").Value);
            // Each network is flattened to MCC, MNC and the three-digit flag in the order they
            // were added, so the third network added becomes 310 150 true.
            Assert.Equal(new[] { "240 5 false", "310 150 true" }, acmeElement.Elements("ImsiRef").Select(n =>
                n.Attribute("MCC").Value + " " + n.Attribute("MNC").Value + " " + n.Attribute("ThreeDigitMNC").Value));

            // The branding is placed in the project's list before RemoveBranding, as the window
            // would hold it.
            project.Brandings.Add(acme);
            project.RemoveBranding(acme);
            // Removal drops the Operator from the mapping and deletes only this branding's file;
            // the other branding's file stays.
            Assert.Empty(XElement.Load(Path.Combine(folder, "OM.xml")).Elements("Operator"));
            Assert.False(File.Exists(Path.Combine(folder, "Acme.cust.xml")));
            Assert.True(File.Exists(Path.Combine(folder, "Other.cust.xml")));
        }

        /// <summary>
        /// Builds a network reference for a branding; the threeDigitMnc flag is what OM.xml writes
        /// as ThreeDigitMNC.
        /// </summary>
        private static ImsiRef Network(int mcc, int mnc, bool threeDigitMnc)
        {
            ImsiRef network = ModelObjectFactory.Create<ImsiRef>();
            network.MCC = mcc;
            network.MNC = mnc;
            network.HasThreeLetterMNC = threeDigitMnc;
            return network;
        }
    }
}
