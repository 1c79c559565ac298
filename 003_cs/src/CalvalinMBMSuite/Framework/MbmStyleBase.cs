/*
 * Base for style classes. The constructor loads the shared base resource dictionary from its pack
 * URI, and the Style properties read entries from it by key. GetGlobalResources() hands a new,
 * empty dictionary to the subclass's ref overload to fill. The URIs point into the
 * Calvalin.Mbm.Presentation assembly, which must be loadable when a style object is constructed.
 */
using System;
using System.Windows;

namespace Calvalin.Mbm.Theme
{
    public abstract class MbmStyleBase
    {
        #region Members

        protected const string cBaseUri = "pack://application:,,,/Calvalin.Mbm.Presentation;component/Style/BaseStyle.xaml";
        protected const string cPositioningUri = "pack://application:,,,/Calvalin.Mbm.Presentation;component/Positioning/Style/PositioningStyle.xaml";
        protected const string cModemUri = "pack://application:,,,/Calvalin.Mbm.Presentation;component/Modem/Style/ModemStyle.xaml";
        protected const string cMessagingUri = "pack://application:,,,/Calvalin.Mbm.Presentation;component/Messaging/Style/MessagingStyle.xaml";

        ResourceDictionary mBaseDictionary;

        #endregion

        #region Methods

        /// <summary>
        /// Subclasses add their entries to the dictionary passed in; because it is passed by ref, a
        /// subclass may also replace it with another instance, which the public overload then
        /// returns.
        /// </summary>
        protected abstract void GetGlobalResources(ref ResourceDictionary rd);

        #endregion

        #region Constructor

        protected MbmStyleBase()
        {
            mBaseDictionary = new ResourceDictionary();
            // Assigning Source loads the base dictionary during construction, before any Style
            // property is read.
            mBaseDictionary.Source = new Uri(cBaseUri);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each property casts the entry stored under its own key; a missing key gives null, while
        /// an entry of another type throws InvalidCastException.
        /// </summary>
        public Style GenericMainTabItemStyle
        {
            get { return (Style)mBaseDictionary["GenericMainTabItemStyle"]; }
        }

        public Style GenericMainTabControlStyle
        {
            get { return (Style)mBaseDictionary["GenericMainTabControlStyle"]; }
        }

        public Style GenericInnerTabItemStyle
        {
            get { return (Style)mBaseDictionary["GenericInnerTabItemStyle"]; }
        }

        public Style GenericInnerTabControlStyle
        {
            get { return (Style)mBaseDictionary["GenericInnerTabControlStyle"]; }
        }

        public Style GenericButtonStyle
        {
            get { return (Style)mBaseDictionary["GenericButtonStyle"]; }
        }

        public Style GenericComboBoxStyle
        {
            get { return (Style)mBaseDictionary["GenericComboBoxStyle"]; }
        }

        public Style VerticalRadioButtonList
        {
            get { return (Style)mBaseDictionary["VerticalRadioButtonList"]; }
        }

        public Style GridViewColumnHeader_DisabledHeadGripper
        {
            get { return (Style)mBaseDictionary["GridViewColumnHeader_DisabledHeadGripper"]; }
        }

        public Style SMSToolButtonStyle
        {
            get { return (Style)mBaseDictionary["SMSToolButtonStyle"]; }
        }

        #endregion

        #region Global Resources

        public ResourceDictionary GetGlobalResources()
        {
            ResourceDictionary ss = new ResourceDictionary();
            this.GetGlobalResources(ref ss);
            return ss;
        }

        #endregion
    }
}
