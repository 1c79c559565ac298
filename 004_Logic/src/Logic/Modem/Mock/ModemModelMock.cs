/*
 * Provides a wireless manager model that exposes modem style, message text and customization from
 * MbmPresentation, plus device, SIM, connection, frequency band, network, profile, SIM toolkit and
 * other components resolved from ModelComponentFactory at each read. Startup, background
 * initialization, post-run and dispose do nothing except report that startup may continue, so none
 * of the exposed components are initialized or released by this class. Its own state is limited to
 * the HelpCommand value and the ModelEvent subscribers.
 */
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Modem.Style;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.ModelComponent;
using Calvalin.Mbm.MbmSystem;
using System.Windows.Input;

namespace Calvalin.Mbm.Model.Mock
{
    internal class ModemModelMock : IWirelessManagerModel
    {
        #region IModel Members

        public ModemStyle Style
        {
            get { return MbmPresentation.MbmStyle.ModemStyle; }
        }

        public WMMessage Message
        {
            get { return MbmPresentation.MbmMessage.ModemMessage; }
        }

        public IWMCustomization Customization
        {
            get { return MbmPresentation.Customization.Modem; }
        }

        public IDeviceComponent Device
        {
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }

        public ISimComponent SIM
        {
            get { return ModelComponentFactory.GetInstance<ISimComponent>(); }
        }

        public IConnectionComponent Connection
        {
            get { return ModelComponentFactory.GetInstance<IConnectionComponent>(); }
        }

        public IFrequencyBandComponent FrequencyBand
        {
            get { return ModelComponentFactory.GetInstance<IFrequencyBandComponent>(); }
        }

        public ISystemComponent MbmSystem
        {
            get { return ModelComponentFactory.GetInstance<ISystemComponent>(); }
        }

        public IActivationReminderComponent ActivationReminder
        {
            get { return ModelComponentFactory.GetInstance<IActivationReminderComponent>(); }
        }
        
        public ISmsNotificationComponent SmsNotification
        {
            get { return ModelComponentFactory.GetInstance<ISmsNotificationComponent>(); }
        }

        public IModemUserStateComponent UserState
        {
            get { return ModelComponentFactory.GetInstance<IModemUserStateComponent>(); }
        }

        public INetworkSelection Network
        {
            get { return ModelComponentFactory.GetInstance<INetworkSelection>(); }  
        }

        public IProfileComponent Profile
        {
            get { return ModelComponentFactory.GetInstance<IProfileComponent>(); }
        }

        public ISimToolkitComponent SimToolkit
        {
            get { return ModelComponentFactory.GetInstance<ISimToolkitComponent>(); }
        }

        public IHpCaslComponent CaslComponent
        {
            get { return ModelComponentFactory.GetInstance<IHpCaslComponent>(); }
        }

        /// <summary>
        /// Plain auto-property with no default, so it stays null until a caller assigns a command.
        /// </summary>
        public ICommand HelpCommand { get; set; }

        /// <summary>
        /// Returns true on every call, so startup is never blocked by an already running instance.
        /// </summary>
        public bool CheckIfTheApplicationShouldStart()
        {
            return true;
        }

        public void PostRun()
        {
        }

        public void InitializeBackground()
        {
        }
        #endregion

        public event ModelEventHandler ModelEvent;

        /// <summary>
        /// Raises ModelEvent with this object as sender and name wrapped in ModelEventArgs; the
        /// null check turns the call into a no-op when there are no subscribers.
        /// </summary>
        public void FireModelEvent(string name)
        {
            if (ModelEvent != null)
            {
                ModelEvent(this, new ModelEventArgs(name));
            }
        }

        #region IModel Members

        /// <summary>
        /// Empty: components read through the getters are not disposed here.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
