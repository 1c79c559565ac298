using Calvalin.Mbm.ModelComponent;

namespace Calvalin.Mbm.Model
{
    /// <summary>
    /// The Messaging model contains the 
    /// functionality controlled frpom the
    /// GUI.
    /// </summary>
    internal interface IMessagingModel: IModel
    {
        /// <summary>
        /// Gets or sets the style.
        /// </summary>
        /// <value>The style.</value>
        Messaging.Style.MessagingStyle Style { get; }

        /// <summary>
        /// Every use of this property draws a compiler warning because of the Obsolete attribute.
        /// New code should reach the SMS settings through Customization, declared below.
        /// </summary>
        [System.Obsolete("There are three other SMS configs, use Customization instead")]
        ISmsConfigComponent Configuration { get; }

        /// <summary>
        /// Gets or sets the customization.
        /// </summary>
        /// <value>The customization.</value>
        Customization.SMSCustomization Customization { get; }

        /// <summary>
        /// Gets or sets the device component.
        /// </summary>
        /// <value>The device.</value>
        IDeviceComponent Device { get; }

        /// <summary>
        /// Gets the contact groups.
        /// </summary>
        /// <value>The contact groups.</value>
        IContactGroups Groups { get; }

        /// <summary>
        /// Gets or sets the m_mbm system.
        /// </summary>
        ISystemComponent MbmSystem { get; }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <value>The message.</value>
        Message.SmsMessage Message { get; }

        /// <summary>
        /// Gets or sets the phone book.
        /// </summary>
        /// <value>The phone book.</value>
        IPhoneBook PhoneBook { get; }

        /// <summary>
        /// Gets or sets the recive message.
        /// </summary>
        /// <value>The recive message.</value>
        IReciveMessageComponent ReciveMessage { get; }

        /// <summary>
        /// Gets or sets the send message.
        /// </summary>
        /// <value>The send message.</value>
        ISendMessageComponent SendMessage { get; }

        /// <summary>
        /// Gets the SI m_.
        /// </summary>
        /// <value>The SI m.</value>
        ISimComponent SIM { get; }

        /// <summary>
        /// Gets the user state.
        /// </summary>
        /// <value>The user state.</value>
        IMessagingUserState UserState { get; }

        /// <summary>
        /// Gets or sets the Search Manager.
        /// </summary>
        /// <value>The search manager.</value>
        ISearchManager SearchManager { get; }

        /// <summary>
        /// Gets the message store component for sharing message store between Communication manager and components.
        /// </summary>
        /// <value>The message store component.</value>
        IMessageStoreComponent SMSList { get; }

        /// <summary>
        /// Gets the Edit Message.
        /// </summary>
        /// <value>The edit message component.</value>
        IEditMessageComponent EditMessage { get; }
    }
}
