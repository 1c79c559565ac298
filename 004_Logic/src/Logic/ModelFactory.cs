using Calvalin.Mbm.Factory;
namespace Calvalin.Mbm.Model {
    /// <summary>
    /// Creates the matching implementation of IModel
    /// </summary>
    internal class ModelFactory : MbmFactoryBase {
        
        /// <summary>
        /// Reference to singleton implementation
        /// </summary>
        private static ModelFactory factory;
        
        /// <summary>
        /// Creates singleton
        /// </summary>
        static ModelFactory() {
            // The static constructor runs once, before the first GetInstance or SetInstance call,
            // so all registrations exist before any lookup.
            factory = new ModelFactory();
        }
        
        /// <summary>
        /// Registers abstract and concrete implementation in generic dictionary
        /// </summary>
        private ModelFactory() {
            // Each abstract type is paired with its concrete type. The static wrappers accept only
            // IModel types, so any entry read through them must implement IModel.
            AddType(typeof(IWirelessManagerModel), typeof(WirelessManagerModel));
            AddType(typeof(IPositioningModel), typeof(PositioningModel));
            AddType(typeof(IMessagingModel), typeof(MessagingModel));
            AddType(typeof(CustomizationManager), typeof(CustomizationManager));
            AddType(typeof(MbmDbgViewModel), typeof(MbmDbgViewModel));
            AddType(typeof(MUpdaterModel), typeof(MUpdaterModel));
        }
        
        /// <summary>
        /// Gets instance from factory
        /// </summary>
        private T Get<T>() {
            return base.GetInstance<T>();
        }
        
        /// <summary>
        /// Sets value in factory
        /// </summary>
        private void Set<T>(T value) {
            base.SetInstance<T>(value);
        }
        
        /// <summary>
        /// Wrapper to gain access to Get method
        /// </summary>
        internal static T GetInstance<T>()
            where T : IModel {
            return factory.Get<T>();
        }
        
        /// <summary>
        /// Wrapper to gain access to Set method
        /// </summary>
        internal static void SetInstance<T>(T value)
            where T : IModel {
            factory.Set<T>(value);
        }
    }
}
