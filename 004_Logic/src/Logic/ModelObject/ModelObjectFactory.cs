using System.Collections.Generic;
using Calvalin.Mbm.Factory;
using Calvalin.Mbm.ModelObject.Customization;

namespace Calvalin.Mbm.ModelObject
{
    /// <summary>
    /// Singleton factory for model objects. Callers use the static Create and Queue methods, and
    /// the instance stays private.
    /// </summary>
    class ModelObjectFactory : MbmFactoryBase
    {
        static ModelObjectFactory factory;

        #region Construction
        /// <summary>
        /// static constructor; creates the singleton factory.
        /// </summary>
        static ModelObjectFactory()
        {
            // The static constructor runs once, before the first use of Create or Queue, so
            // factory is set whenever they run.
            factory = new ModelObjectFactory();
        }
        /// <summary>
        /// ModelObjectFactory; singleton, private constructor
        /// </summary>
        private ModelObjectFactory()
        {
            // Each type is registered with itself as both the key and the type to build.
            AddType(typeof(GroupsHelper), typeof(GroupsHelper));

            AddType(typeof(PhoneBookPostObject), typeof(PhoneBookPostObject));
            AddType(typeof(ContactGroupPost), typeof(ContactGroupPost));
            AddType(typeof(ContactGroupObject), typeof(ContactGroupObject));
            AddType(typeof(DeliveryReportObject), typeof(DeliveryReportObject));
            AddType(typeof(SearchResultObject), typeof(SearchResultObject));
            AddType(typeof(SMSObject), typeof(SMSObject));
            AddType(typeof(SMSReciverObject), typeof(SMSReciverObject));
            AddType(typeof(SMSRecivers), typeof(SMSRecivers));
            AddType(typeof(NetworkDataObject), typeof(NetworkDataObject));
            AddType(typeof(SmsNotificationMessage), typeof(SmsNotificationMessage));
            AddType(typeof(FrequencyBand), typeof(FrequencyBand));
            AddType(typeof(CustomProfile), typeof(CustomProfile));
            // WindowView, ImsiRef, Branding and CustomizationProperty are declared only when
            // CUSTOMERS_SETTINGS_XML_MODEL is defined. This constructor builds only with that
            // symbol set.
            AddType(typeof(WindowView), typeof(WindowView));
            AddType(typeof(ImsiRef), typeof(ImsiRef));
            AddType(typeof(Branding), typeof(Branding));
            AddType(typeof(CustomizationProperty), typeof(CustomizationProperty));
            AddType(typeof(ProfileListObject), typeof(ProfileListObject));
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Create. This method is private so it can't be called through the interface.  
        /// the static class method ModelObjectFactory.Create() should be called instead
        /// This function return the requested object from the factory,
        /// using the type in the generic paramenter as a key.
        /// <returns>Requested object of type T</returns>
        /// </summary>
        T CreateObject<T>()
        {
            return base.Create<T>();
        }
        /// <summary>
        /// QueueObject. This method is private so it can't be called through the interface.  
        /// the static class method ModelObjectFactory.Queue() should be called instead
        /// </summary>
        /// <param name="value">ModelObject object</param>
        void QueueObject<T>(T value)
        {
            base.Queue<T>(value);
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Create.  The interface to the factory. Possible to call directly
        /// this is a pure static class and only returns objects of types
        /// that are defined in the factory. the factory returns the object in
        /// the default configuration.
        /// </summary>
        /// <returns>Requested object, same as in method CreateObject</returns>
        static internal T Create<T>() where T : IModelObject
        {
            // T must implement IModelObject. The object comes from the single shared factory
            // instance.
            return factory.CreateObject<T>();
        }
        /// <summary>
        /// Queue.
        /// </summary>
        /// <param name="value"></param>
        static internal void Queue<T>(T value) where T : IModelObject
        {
            factory.QueueObject<T>(value);
        }
        #endregion
    }
}
