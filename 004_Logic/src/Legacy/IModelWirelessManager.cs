using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Modem.Style;
using Calvalin.Mbm.ModelComponent;

namespace Calvalin.Mbm.Model
{
    /// <summary>
    /// Collects the modem components behind one model. Device is an IDeviceComponent, which itself
    /// exposes an IWMCustomization and a WMMessage, the same types as Customization and Message
    /// here. MbmSystem, Device and SIM are also declared on the messaging model.
    /// </summary>
    internal interface IWirelessManagerModel : IModel
    {
        /// <summary>
        /// Gets or sets the style.
        /// </summary>
        /// <value>The style.</value>
        ModemStyle Style { get; }

        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <value>The connection.</value>
        IConnectionComponent Connection { get; }

        /// <summary>
        /// Gets or sets the customization.
        /// </summary>
        /// <value>The customization.</value>
        IWMCustomization Customization { get; }

        /// <summary>
        /// Gets or sets the device.
        /// </summary>
        /// <value>The device.</value>
        IDeviceComponent Device { get; }

        /// <summary>
        /// Gets or sets the activation reminder component.
        /// </summary>
        IActivationReminderComponent ActivationReminder { get; }

        /// <summary>
        /// Gets the frequency band.
        /// </summary>
        /// <value>The frequency band.</value>
        IFrequencyBandComponent FrequencyBand { get; }

        /// <summary>
        /// Gets or sets the m_mbm system.
        /// </summary>
        /// <value>The m_mbm system.</value>
        ISystemComponent MbmSystem { get; }
        
        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <value>The message.</value>
        Message.WMMessage Message { get; }

        /// <summary>
        /// Gets or sets the network.
        /// </summary>
        /// <value>The network.</value>
        ModelComponent.INetworkSelection Network { get; }

        /// <summary>
        /// Gets or sets the profile.
        /// </summary>
        /// <value>The profile.</value>
        IProfileComponent Profile { get; }

        /// <summary>
        /// Gets the SIM component.
        /// </summary>
        /// <value>The SIM component.</value>
        ISimComponent SIM { get; }

        /// <summary>
        /// Gets or sets the user state.
        /// </summary>
        /// <value>The user state.</value>
        IModemUserStateComponent UserState { get; }

        /// <summary>
        /// Gets or sets the SIM Toolkit component
        /// </summary>
        /// <value>The SIM Toolkit component.</value>
        ISimToolkitComponent SimToolkit { get;}

        /// <summary>
        /// Gets the MbbCaslComponent.
        /// </summary>
        IHpCaslComponent CaslComponent { get; }

        /// <summary>
        /// Gets the bbsms 
        /// </summary>
        ISmsNotificationComponent SmsNotification{ get;}
    }
}
