using Calvalin.Mbm.Factory;
using Calvalin.Mbm.ModelComponent.Debug;
using Calvalin.Mbm.ModelComponent.Customization;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.DataAccess;

namespace Calvalin.Mbm.ModelComponent
{
    /// <summary>
    /// A factory that is used to create base instances of internal ModelComponents.
    /// Each concrete type is registred at creation and can be retrieved by its interface.
    /// An instance can be replace by a custom made instance at runtime.
    /// </summary>
    internal class ModelComponentFactory : MbmFactoryBase
    {
        /// <summary>
        /// The static factory instance, shared over the entire application.
        /// </summary>
        private static ModelComponentFactory factory;

        /// <summary>
        /// Static constructor. Creates the factory instance.
        /// </summary>
        static ModelComponentFactory()
        {
            // Runs once, before the first static GetInstance or SetInstance call, so every type
            // below is registered before any lookup.
            factory = new ModelComponentFactory();
        }

        /// <summary>
        /// Default constructor. Registers all types used in the factory.
        /// </summary>
        private ModelComponentFactory()
        {
            //Register Model Components
            AddType(typeof(IDeviceComponent), typeof(DeviceComponent));
            // Each line maps the interface callers request to the concrete type the factory
            // supplies. Adding a component here is what makes GetInstance able to resolve it.
            AddType(typeof(ISystemComponent), typeof(SystemComponent));
            AddType(typeof(IModemUserStateComponent), typeof(ModemUserStateComponent));
            AddType(typeof(IConnectionComponent), typeof(ConnectionComponent));
            AddType(typeof(IConnectionStatistics), typeof(ConnectionStatistics));
            AddType(typeof(IConnectionConfiguration), typeof(ConnectionConfiguration));
            AddType(typeof(IActivationNotificationComponent), typeof(ActivationNotificationComponent));
            AddType(typeof(IActivationReminderComponent), typeof(ActivationReminderComponent));
            AddType(typeof(INetworkSelection), typeof(NetworkSelection));
            AddType(typeof(IProfileComponent), typeof(ProfileComponent));
            AddType(typeof(ISimComponent), typeof(SimComponent));
            AddType(typeof(IChangePinComponent), typeof(ChangePinComponent));
            AddType(typeof(IEnablePinComponent), typeof(EnablePinComponent));
            AddType(typeof(IFrequencyBandComponent), typeof(FrequencyBandComponent));
            AddType(typeof(ISimToolkitComponent), typeof(SimToolkitComponent));
            AddType(typeof(IHpCaslComponent), typeof(HpCaslComponent));
            //MobileMessaging
            AddType(typeof(ISmsNotificationComponent), typeof(SmsNotificationComponent));
            AddType(typeof(IPhoneBook), typeof(PhoneBook));
            AddType(typeof(ISearchManager), typeof(SearchManager));
            AddType(typeof(IMessageStoreComponent), typeof(MessageStoreComponent));
            AddType(typeof(ISmsConfigComponent), typeof(SMSConfigObject));
            AddType(typeof(IContactGroups), typeof(ContactGroups));
            AddType(typeof(IMessagingUserState), typeof(MessagingUserState));
            AddType(typeof(ISendMessageComponent), typeof(SendMessageComponent));
            AddType(typeof(IReciveMessageComponent), typeof(ReciveMessageComponent));            
            AddType(typeof(IEditMessageComponent), typeof(EditMessageComponent));
            //Gps
            AddType(typeof(IGpsConfigObject), typeof(GpsConfigObject));
            AddType(typeof(ISuplConfig), typeof(SuplConfig));
            AddType(typeof(IDeviceCertification), typeof(DeviceCertification));
            AddType(typeof(ISuplEventHandler), typeof(SuplEventHandler));
            AddType(typeof(INMEAReader), typeof(NMEAReader));
            AddType(typeof(IPositioningSupport), typeof(PositioningSupport));
            AddType(typeof(IPositioningUserState), typeof(PositioningUserState));
            AddType(typeof(IPositioningControl), typeof(PositioningControl));
            AddType(typeof(IPositioningStartupSettings), typeof(PositioningStartupSettings));
            AddType(typeof(IPositioningModeSettings), typeof(PositioningModeSettings));
            AddType(typeof(IFixIntervallSettings), typeof(FixIntervallSettings));
            // These entries are keyed by the class itself, not an interface, so callers must
            // request the class. The static GetInstance and SetInstance also require T to
            // implement IModelComponent.
            AddType(typeof(DbgConfigComponent), typeof(DbgConfigComponent));
            AddType(typeof(DbgListenerComponent), typeof(DbgListenerComponent));
            AddType(typeof(DbgEntryCollectionComponent), typeof(DbgEntryCollectionComponent));
            AddType(typeof(DbgFileComponent), typeof(DbgFileComponent));
            AddType(typeof(DbgFilterComponent), typeof(DbgFilterComponent));
            AddType(typeof(CustomizationProject), typeof(CustomizationProject));
            AddType(typeof(CompileCustomization), typeof(CompileCustomization));
            AddType(typeof(HelpFilesGenerator), typeof(HelpFilesGenerator));
            AddType(typeof(SnapshotGenerator), typeof(SnapshotGenerator));
            AddType(typeof(ViewHandler), typeof(ViewHandler));
            AddType(typeof(ModemView), typeof(ModemView));
            AddType(typeof(MessagingView), typeof(MessagingView));
            AddType(typeof(PositioningView), typeof(PositioningView));
            AddType(typeof(CustomizationUserState), typeof(CustomizationUserState));

        }

        /// <summary>
        /// Gets the concret instance of a model component.
        /// </summary>
        /// <typeparam name="T">The type of the component.</typeparam>
        /// <returns>The instance of the component</returns>
        private T Get<T>()
        {
            // The private Get and Set have no IModelComponent constraint. The static wrappers
            // below are what enforce it for callers outside the factory.
            return base.GetInstance<T>();
        }

        /// <summary>
        /// Sets a new value for a model component.
        /// </summary>
        /// <typeparam name="T">The type of the component.</typeparam>
        /// <param name="value">The new value of the component.</param>
        private void Set<T>(T value)
        {
            base.SetInstance(value);
        }

        /// <summary>
        /// Gets an instance to a Model Component
        /// </summary>
        /// <typeparam name="T">The type of Model Component</typeparam>
        /// <returns>An instance of the provided type</returns>
        internal static T GetInstance<T>() 
            where T : IModelComponent
        {
            // T is the lookup key, so it must be exactly the first type given to AddType; asking
            // for the concrete class of an interface-keyed component is a different key.
            return factory.Get<T>();
        }

        /// <summary>
        /// Sets the instance of a model component
        /// </summary>
        /// <typeparam name="T">A ModelComponent</typeparam>
        /// <param name="value">The strong-typed instance of the ModelComponent</param>
        internal static void SetInstance<T>(T value)
            where T : IModelComponent
        {
            // The factory is one static object, so a replacement set here is returned for T
            // everywhere in the application, not only to the caller.
            factory.Set(value);
        }
    }
}
