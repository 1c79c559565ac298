/*
 * Picks a data template for a list item by comparing the runtime type's simple name against fixed
 * strings and reading properties through reflection. A search result wrapper is unwrapped through
 * its Value property and mapped to the Sro template set, while plain items map to the ordinary
 * set. SMS items choose a vCard template when IsVCard is true, and unknown names at either level
 * get ClassZeroTemplate.
 */
using System.Windows;
using System.Windows.Controls;

namespace Calvalin.Mbm.Selectors.Mock
{
   public class SMSTemplateSelectorMock : DataTemplateSelector
    {
        public DataTemplate SmsTemplate { get; set; }
        public DataTemplate ContactTemplate { get; set; }
        public DataTemplate GroupTemplate { get; set; }
        public DataTemplate VCardTemplate { get; set; }
        public DataTemplate ClassZeroTemplate { get; set; }
        public DataTemplate SroSmsTemplate { get; set; }
        public DataTemplate SroContactTemplate { get; set; }
        public DataTemplate SroGroupTemplate { get; set; }
        public DataTemplate SroVCardTemplate { get; set; }
        public DataTemplate SroClassZeroTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Only Type.Name is compared, so types from different namespaces with the same simple
            // name are treated alike.
            switch (item.GetType().Name)
            {
                case "SearchResultObject":
			        // The wrapper is replaced by its Value, and the inner switch matches the
			        // wrapped object's type name.
			        item = item.GetType().GetProperty("Value").GetValue(item,null);
                    switch (item.GetType().Name)
                    {
                       
                        case "SMSObject":
                            // IsVCard is read by reflection and unboxed to bool, so any type named
                            // SMSObject must expose a bool IsVCard property.
                            if ((bool)item.GetType().GetProperty("IsVCard").GetValue(item,null))
                            {
                                return SroVCardTemplate;
                            }
                            else
                            {
                                return SroSmsTemplate;
                            }
                        case "PhoneBookPostObject":
                            return SroContactTemplate;

                        case "ContactGroupObject":
                            return SroGroupTemplate;

                        // The inner default returns ClassZeroTemplate, the same template as the
                        // outer default.
                        default:
                            return ClassZeroTemplate;
                    }
                case "PhoneBookPostObject":
                    return ContactTemplate;

                case "ContactGroupObject":
                    return GroupTemplate;

                case "SMSObject":
                    if ((bool)item.GetType().GetProperty("IsVCard").GetValue(item, null))
                    {
                        return VCardTemplate;
                    }
                    else
                    {
                        return SmsTemplate;
                    }
              
                default:
                    return ClassZeroTemplate;
            }
        }

    }
}
