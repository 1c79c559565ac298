/*
 * Provides a messaging model whose style, message text and customization come from MbmPresentation
 * and whose device, SIM, phonebook, message store, configuration, search, groups, send, edit,
 * receive, user state and system components are resolved from ModelComponentFactory on every
 * property read. No component is initialized, synchronized or disposed here, and the lifecycle
 * methods only report that startup may proceed, so the shared components are left in whatever
 * state other code gives them. The only state it owns is the ModelEvent subscriber list, used by
 * FireModelEvent.
 */
using System.Collections.Generic;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.MbmSystem;
using Calvalin.Mbm.Messaging.Style;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.ModelComponent;

namespace Calvalin.Mbm.Model.Mock
{
    internal class MessagingModelMock : IMessagingModel
    {
        #region IModel Members

        public MessagingStyle Style
        {
            get { return MbmPresentation.MbmStyle.MessagingStyle; }
        }

        public SmsMessage Message
        {
            get { return MbmPresentation.MbmMessage.MessagingMessage; }
        }

        public SMSCustomization Customization
        {
            get { return MbmPresentation.Customization.Messaging; }
        }

        /// <summary>
        /// Each getter calls the factory anew instead of caching, so the model stores no component
        /// reference of its own.
        /// </summary>
        public IDeviceComponent Device
        {
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }
        public ISystemComponent MbmSystem
        {
            get { return ModelComponentFactory.GetInstance<ISystemComponent>(); }
        }

        /// <summary>
        /// Gets the Phonebook
        /// </summary>
        public IPhoneBook PhoneBook
        {
            get { return ModelComponentFactory.GetInstance<IPhoneBook>(); }
        }

        /// <summary>
        /// Gets the SMS List
        /// </summary>
        public IMessageStoreComponent SMSList
        {
            get { return ModelComponentFactory.GetInstance<IMessageStoreComponent>(); }
        }

        /// <summary>
        /// Gets the Sms Configuration
        /// </summary>
        public ISmsConfigComponent Configuration
        {
            get { return ModelComponentFactory.GetInstance<ISmsConfigComponent>(); }
        }

        /// <summary>
        /// Gets the search manager
        /// </summary>
        public ISearchManager SearchManager
        {
            get { return ModelComponentFactory.GetInstance<ISearchManager>(); }
        }

        /// <summary>
        /// Gets the Groups
        /// </summary>
        public IContactGroups Groups
        {
            get { return ModelComponentFactory.GetInstance<IContactGroups>(); }
        }

        /// <summary>
        /// Gets the Send Messages
        /// </summary>
        public ISendMessageComponent SendMessage
        {
            get { return ModelComponentFactory.GetInstance<ISendMessageComponent>(); }
        }

        /// <summary>
        /// Gets the Edit Message
        /// </summary>
        public IEditMessageComponent EditMessage
        {
            get { return ModelComponentFactory.GetInstance<IEditMessageComponent>(); }
        }

        /// <summary>
        /// Gets the Recive Messages
        /// </summary>
        public IReciveMessageComponent ReciveMessage
        {
            get { return ModelComponentFactory.GetInstance<IReciveMessageComponent>(); }
        }

        /// <summary>
        /// Gets the UserState
        /// </summary>
        public IMessagingUserState UserState
        {
            get { return ModelComponentFactory.GetInstance<IMessagingUserState>(); }
        }



        /// <summary>
        /// Gets the SIM Card
        /// </summary>
        public ISimComponent SIM
        {
            get { return ModelComponentFactory.GetInstance<ISimComponent>(); }
        }

        /// <summary>
        /// Always true: another running instance is neither detected nor brought to the front, and
        /// no message box is shown.
        /// </summary>
        public bool CheckIfTheApplicationShouldStart()
        {
            return true;
        }

        public void PostRun()
        {
        }

        /// <summary>
        /// Empty, so no component is initialized, no SMS mode is set and no listener for other
        /// processes is started; a caller relying on those steps gets none of them.
        /// </summary>
        public void InitializeBackground()
        {
        }

        #endregion

        public event ModelEventHandler ModelEvent;

        /// <summary>
        /// Wraps name in ModelEventArgs and raises ModelEvent with this object as sender; nothing
        /// happens when no handler is attached.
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
        /// Does nothing, so the device and other components obtained through the getters stay
        /// undisposed after this model is disposed.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
