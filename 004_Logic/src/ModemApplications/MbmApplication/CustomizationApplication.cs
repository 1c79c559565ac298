/*
 * Registers a mock object for each component and model interface through ModelComponentFactory and
 * ModelFactory, then asks ModelFactory for a CustomizationManager and binds it to a MainWindow.
 * The constructor must call InitModel before reading the arguments or building the window, because
 * both use mModel. Run shows the window only if CheckIfTheApplicationShouldStart passes, and
 * otherwise returns -1. Closing the window disposes the model.
 */
using System.Windows;
using System.Windows.Threading;
using System.ComponentModel;
using Calvalin.Mbm.Customization.Windows;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.Model.Mock;
using Calvalin.Mbm.ModelComponent;
using Calvalin.Mbm.ModelComponent.Mock;

namespace Calvalin.Mbm.MbmApplication
{
    /// <summary>
    /// This class has responsibillity to launch and handle the application processing.
    /// This class uses component factory to create the component wrappers which handles 
    /// interfacing to each component. All created component wrappers is registrated into model
    /// factory to be accessed from other part in the application.
    /// After creating the component wrappers the model object is cretaed. 
    /// </summary>
    internal class CustomizationApplication : MbmApplicationBase, IMbmApplication
    {
        #region Private Variables

        CustomizationManager mModel;
        Window mMainWindow;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="args">Input command line arguments</param>
        public CustomizationApplication(string[] args)
        {
            // mModel is null until InitModel has run, so this call has to come before the
            // HelpFiles assignments and before InitGuiElements binds the window to the model.
            InitModel();
            // Only exactly three arguments with a first argument equal to "HelpFiles"
            // (case-sensitive) apply here. For example, {"HelpFiles", "C:\b", "C:\i"} sets the
            // branding folder to "C:\b" and the image folder to "C:\i". Any other count or first
            // word keeps the model's own help paths.
            if (args.Length == 3 && args[0].Equals("HelpFiles"))
            {
                mModel.HelpFiles.BrandingFolderPath = args[1];
                mModel.HelpFiles.ImageFolderPath = args[2];
            }
            InitGuiElements();
        }

        #endregion

        #region Startup Items

        /// <summary>
        /// Create all mock implementation here and the model
        /// </summary>
        void InitModel()
        {
            // Every component interface gets its mock here, before the model mocks further down
            // and before the CustomizationManager lookup at the end of this method.
            ModelComponentFactory.SetInstance<IConnectionComponent>(new ConnectionComponentMock());
            ModelComponentFactory.SetInstance<IConnectionConfiguration>(new ConnectionConfigurationMock());
            ModelComponentFactory.SetInstance<IConnectionStatistics>(new ConnectionStatisticsMock());
            ModelComponentFactory.SetInstance<IDeviceComponent>(new DeviceComponentMock());
            ModelComponentFactory.SetInstance<IModemUserStateComponent>(new ModemUserStateComponentMock());
            ModelComponentFactory.SetInstance<INetworkSelection>(new NetworkSelectionMock());
            ModelComponentFactory.SetInstance<IProfileComponent>(new ProfileComponentMock());
            ModelComponentFactory.SetInstance<ISimComponent>(new SimComponentMock());
            ModelComponentFactory.SetInstance<ISystemComponent>(new SystemComponentMock());
            ModelComponentFactory.SetInstance<IChangePinComponent>(new ChangePinComponentMock());
            ModelComponentFactory.SetInstance<IEnablePinComponent>(new EnablePinComponentMock());
            ModelComponentFactory.SetInstance<IFrequencyBandComponent>(new FrequencyBandComponentMock());
            ModelComponentFactory.SetInstance<ISimToolkitComponent>(new SimToolkitComponentMock());

            ModelComponentFactory.SetInstance<IHpCaslComponent>(new HpCaslComponentMock());

            ModelComponentFactory.SetInstance<IPhoneBook>(new PhoneBookMock());
            ModelComponentFactory.SetInstance<ISearchManager>(new SearchManagerMock());

            ModelComponentFactory.SetInstance<IMessageStoreComponent>(new MessageStoreComponentMock());
            ModelComponentFactory.SetInstance<ISmsConfigComponent>(new SmsConfigComponentMock());

            ModelComponentFactory.SetInstance<IContactGroups>(new ContactGroupsMock());
            IMessagingUserState userState = new MessagingUserStateMock();
            ModelComponentFactory.SetInstance<IMessagingUserState>(userState);
            ModelComponentFactory.SetInstance<ISendMessageComponent>(new SendMessageComponentMock());
            ModelComponentFactory.SetInstance<IReciveMessageComponent>(new ReciveMessageComponentMock());

            //AGPS
            ModelComponentFactory.SetInstance<IGpsConfigObject>(new GpsConfigMock());
            ModelComponentFactory.SetInstance<ISuplConfig>(new SuplConfigMock());
            ModelComponentFactory.SetInstance<IDeviceCertification>(new DeviceCertificationMock());
            ModelComponentFactory.SetInstance<ISuplEventHandler>(new SuplEventHandlerMock());

            //Positioning
            ModelComponentFactory.SetInstance<INMEAReader>(new NmeaReaderMock());
            ModelComponentFactory.SetInstance<IPositioningSupport>(new PositioningSupportMock());
            ModelComponentFactory.SetInstance<IPositioningUserState>(new PositioningUserStateMock());
            ModelComponentFactory.SetInstance<IPositioningControl>(new PositioningControlMock());
            ModelComponentFactory.SetInstance<IPositioningStartupSettings>(new PositioningStartupSettingsMock());
            ModelComponentFactory.SetInstance<IPositioningModeSettings>(new PositioningModeSettingsMock());
            ModelComponentFactory.SetInstance<IFixIntervallSettings>(new FixIntervalSettingsMock());

            //Models
            ModelFactory.SetInstance<IWirelessManagerModel>(new ModemModelMock());
            ModelFactory.SetInstance<IMessagingModel>(new MessagingModelMock());
            ModelFactory.SetInstance<IPositioningModel>(new PositioningModelMock());

            // This is the last step, after every registration. Unlike the registrations above, it
            // requests a concrete type rather than an interface.
            mModel = ModelFactory.GetInstance<CustomizationManager>();
        }

        void InitGuiElements()
        {
            // The application-wide resources are assigned before MainWindow is constructed, so
            // resource lookups made while the window loads can find them.
            this.Resources = MbmPresentation.MbmStyle.ModemStyle.GetGlobalResources();
            mMainWindow = new MainWindow();
            mMainWindow.DataContext = mModel;

            // The model's lifetime is tied to the main window: it is disposed when the window
            // starts closing.
            mMainWindow.Closing += mMainWindow_Closing;
        }

        void mMainWindow_Closing(object sender, CancelEventArgs e)
        {
            mModel.Dispose();
        }
        
        #endregion
    
        #region Public Methods
        /// <summary>
        /// Main function to run the application.
        /// </summary>
        /// <returns>Returns -1 if the application shutdown due to error etc. Otherwise 0 is returned.</returns> 
        public int Run()
        {
            // The window was already created in the constructor. When this check fails it is never
            // shown, and -1 is returned without starting the base run loop.
            if (!mModel.CheckIfTheApplicationShouldStart())
            {
                return -1;
            }

            mMainWindow.Show();
            // The window is shown first. Control then passes to the base Run with the model, and
            // its result becomes this method's result.
            return base.Run(mModel);
        }
        #endregion
    }
}
