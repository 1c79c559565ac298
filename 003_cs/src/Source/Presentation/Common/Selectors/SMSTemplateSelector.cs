/*
 * Picks a data template for each item in the messaging lists: SMS, contact, group, vCard, or a
 * fallback. Items are matched by runtime type name, and their properties are read through
 * reflection. Search results arrive wrapped in a SearchResultObject and get the SRO template set,
 * which is drawn from a separate context-menu resource holder.
 */
using System.Windows;
using System.Windows.Controls;

using Calvalin.Mbm.Messaging.UserControls;

namespace Calvalin.Mbm.Selectors
{
    public class SMSTemplateSelector:DataTemplateSelector
    {
    	public DataTemplate SmsTemplate{get;set;}
        public DataTemplate ContactTemplate { get; set; }
        public DataTemplate GroupTemplate { get; set; }
        public DataTemplate VCardTemplate { get; set; }
        public DataTemplate ClassZeroTemplate { get; set; }

        public DataTemplate SroSmsTemplate { get; set; }
        public DataTemplate SroContactTemplate { get; set; }
        public DataTemplate SroGroupTemplate { get; set; }
        public DataTemplate SroVCardTemplate { get; set; }
        public DataTemplate SroClassZeroTemplate { get; set; }

        /// <summary>
        /// Created once per selector; SelectTemplate reads its templates from the resources of
        /// these two objects.
        /// </summary>
        readonly SmsContextMenu smsContextMenu = new SmsContextMenu();
        readonly SmsSroContextMenu smsSroContextMenu = new SmsSroContextMenu();

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // All eight templates are looked up again on every call and overwrite whatever was set
            // on the properties; each as cast yields null if the resource is not a DataTemplate.
            SmsTemplate = smsContextMenu.FindResource("SmsItemDataTemplate") as DataTemplate;
            ContactTemplate = smsContextMenu.FindResource("ContactItemDataTemplate") as DataTemplate;
            GroupTemplate = smsContextMenu.FindResource("GroupItemDataTemplate") as DataTemplate;
            VCardTemplate = smsContextMenu.FindResource("VcardItemDataTemplate") as DataTemplate;

            SroSmsTemplate = smsSroContextMenu.FindResource("SROSmsItemDataTemplate") as DataTemplate;
            SroContactTemplate = smsSroContextMenu.FindResource("SROContactItemDataTemplate") as DataTemplate;
            SroGroupTemplate = smsSroContextMenu.FindResource("SROGroupItemDataTemplate") as DataTemplate;
            SroVCardTemplate = smsSroContextMenu.FindResource("SROVcardItemDataTemplate") as DataTemplate;


            switch(item.GetType().Name)
            {
                case "SearchResultObject":
                    // Unwraps the search result by reading its Value property, then switches on
                    // the wrapped object's type name. Every inner branch returns, so control never
                    // reaches the outer cases below.
                    item = item.GetType().GetProperty("Value").GetValue(item, null);

		    switch (item.GetType().Name)
		    {
			case "PhoneBookPostObject":
			    return SroContactTemplate;
			case "ContactGroupObject":
			    return SroGroupTemplate;
			case "SMSObject":
			    if ((bool)item.GetType().GetProperty("IsVCard").GetValue(item, null)) 
			    {
				    return SroVCardTemplate;
			    }                                      
			    return SroSmsTemplate;
			// Unrecognized wrapped objects fall back to ClassZeroTemplate, the same property used
			// by the unwrapped fallback, holding whatever value was assigned to it from outside
			// this method.
			default:
			    return ClassZeroTemplate;
		    }

		case "PhoneBookPostObject":
                    return ContactTemplate;
                case "ContactGroupObject":
                    return GroupTemplate;
                case "SMSObject":
                    // IsVCard is read through reflection and cast to bool, so an SMS that carries
                    // a vCard gets the vCard template instead of the plain SMS one.
                    if ((bool)item.GetType().GetProperty("IsVCard").GetValue(item, null)) 
                    {
                        return VCardTemplate;
                    }
                    return SmsTemplate;
                default:
                    return ClassZeroTemplate;
            }                   
            
        }
    }
}
