/*
 * Holds one editable customization setting that keeps a value at up to three levels (generic, OEM,
 * operator) and writes it onto a shared customization object. A string set through Value is parsed
 * by SetValue(string) according to PropType. SetValue(object) stores the parsed object in the slot
 * chosen by CustLevel and then writes it, through TypeDescriptor, to the Modem, Messaging,
 * Positioning or SingleApp object chosen by XmlGroup. Afterwards it rebuilds the string form with
 * GetValue. Reads through CurrentValue and CustomizationLevel prefer operator over OEM over
 * generic. A FontGroup property reports HasChanged from the members of its PropertyGroup, whose
 * change events it relays.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Runtime.InteropServices;
using Calvalin.Mbm.Customization;
using System.Windows;
using System.ComponentModel;
using Calvalin.Mbm.Model;

namespace Calvalin.Mbm.ModelObject.Customization
{
    /// <summary>
    /// Besides its own value, an instance can act as a font group whose change state is the union
    /// of its members' states.
    /// </summary>
    public class CustomizationProperty : ModelObjectBase
    {
        /// <summary>
        /// Chooses which of GenericValue, OEMValue and OperatorValue SetValue writes and GetValue
        /// reads. Effective reads ignore it and rank Operator above OEM above Generic.
        /// </summary>
        public enum CustomLevel
        {
            Generic,
            OEM,
            Operator
        }

        /// <summary>
        /// Selects the parser in SetValue(string) and the formatter in GetValue. FontWeight and
        /// FontGroup have no parser case, so a string set for them becomes null and
        /// SetValue(object) changes nothing.
        /// </summary>
        public enum PropType
        {
            Xaml,
            Image,
            Text,
            Int,
            FontFamily,
            FontWeight,
            /// <summary>
            /// Parsed with bool.TryParse, so "true" in any letter case is accepted and then
            /// formatted back as "True".
            /// </summary>
            boolean,
            FontGroup,
            ImageStrip,
            /// <summary>
            /// Parsed and formatted exactly like Int.
            /// </summary>
            ComboBoxInt
        }

        // A list of sub-grous for the Tree
        public enum TreeGroups
        {
            // Keep the structure so the treeview sees the order
            GenericStyles,
            GenericBackgroundColors,
            GenericFontStyle,
            GenericImages,
            GenericButton,
            GenericBranding,
            GenericFunctionality,
            WMStyles,
            WMBackgroundColors,
            WMFontStyle,
            WMImages,
            WMButton,
            WMBranding,
            WMFunctionality,
            SMSStyles,
            SMSBackgrounds,
            SMSFontStyle,
            SMSImages,
            SMSButton,
            SMSBranding,
            SMSFunctionality,
            GPSStyles,
            GPSBackgrounds,
            GPSFontStyle,
            GPSImages,
            GPSButton,
            GPSBranding,
            GPSFunctionality,
            /// <summary>
            /// The only tree group without a category suffix; TreeName maps it to "SingleApp".
            /// </summary>
            SingleApp,
        }

        /// <summary>
        /// Selects the object that values are written to: Generic and WM go to Modem, SMS to
        /// Messaging, GPS to Positioning and SingleApp to SingleApp. SetValue also copies Generic
        /// values into Messaging and Positioning.
        /// </summary>
        public enum XmlGroups
        {
            Generic,
            WM,
            SMS,
            GPS,
            SingleApp,
        }

        /// <summary>
        /// String form of the value. After each successful SetValue(object) it is rebuilt by
        /// GetValue, so it holds the formatted value rather than the raw input: an Int entered as "
        /// 7" parses, because int.TryParse allows surrounding whitespace, and is stored here as
        /// "7".
        /// </summary>
        string m_value;
        /// <summary>
        /// String captured at the first change since the last AcceptChanges. Setting Value back to
        /// it clears HasChanged.
        /// </summary>
        string m_originalValue;
        bool m_HasChanged;

        public bool ShallBeSaved { get; set; }

        /// <summary>
        /// Starts true in the constructor. The parsers overwrite it and raise "IsValid";
        /// SetValue(object) sets it back to true for any non-null value without raising a
        /// notification.
        /// </summary>
        public bool IsValid { get; set; }

        /// <summary>
        /// For FontGroup the stored flag is ignored and the result is true as soon as any member
        /// reports a change; a null group gives false. For example, a group of three members with
        /// only the second changed returns true. Every other type returns the flag set by the
        /// setter.
        /// </summary>
        public bool HasChanged { get
        {
            if (Type == PropType.FontGroup)
            {
                if (PropertyGroup != null)
                {
                    foreach (CustomizationProperty p in PropertyGroup)
                    {
                        if (p.HasChanged)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            else
            {
                return m_HasChanged;
            }
        } set
        {
            m_HasChanged = value;
        } }
        public string PropertyName { get; set; }
        public PropType Type { get; set; }
        public TreeGroups TreeGroup { get; set; }
        public XmlGroups XmlGroup { get; set; }
        public bool IsOEMSpecific { get; set; }
        /// <summary>
        /// Backing list for PropertyGroup. Assigning this public field directly skips the event
        /// subscriptions that the PropertyGroup setter adds.
        /// </summary>
        public List<CustomizationProperty> m_propertyGroup;
        public string DisplayName { get; set; }
        /// <summary>
        /// Gives the short label for the tree node. Generic, WM, SMS and GPS groups share the same
        /// labels (for example, four groups all give "Styles"), so the label alone does not tell
        /// the groups apart.
        /// </summary>
        public string TreeName
        {
            get
            {
                string result = string.Empty;

                switch (TreeGroup)
                {
                    case TreeGroups.GenericStyles:
                        {
                            result = "Styles";
                            break;
                        }
                    case TreeGroups.GenericBackgroundColors:
                        {
                            result = "Background";
                            break;
                        }
                    case TreeGroups.GenericFontStyle:
                        {
                            result = "Font Style";
                            break;
                        }
                    case TreeGroups.GenericImages:
                        {
                            result = "Images";
                            break;
                        }
                    case TreeGroups.GenericButton:
                        {
                            result = "Buttons";
                            break;
                        }
                    case TreeGroups.GenericBranding:
                        {
                            result = "Branding";
                            break;
                        }
                    case TreeGroups.GenericFunctionality:
                        {
                            result = "Functionality";
                            break;
                        }
                    case TreeGroups.WMStyles:
                        {
                            result = "Styles";
                            break;
                        }
                    case TreeGroups.WMBackgroundColors:
                        {
                            result = "Background";
                            break;
                        }
                    case TreeGroups.WMFontStyle:
                        {
                            result = "Font Style";
                            break;
                        }
                    case TreeGroups.WMImages:
                        {
                            result = "Images";
                            break;
                        }
                    case TreeGroups.WMButton:
                        {
                            result = "Buttons";
                            break;
                        }
                    case TreeGroups.WMBranding:
                        {
                            result = "Branding";
                            break;
                        }
                    case TreeGroups.WMFunctionality:
                        {
                            result = "Functionality";
                            break;
                        }
                    case TreeGroups.SMSStyles:
                        {
                            result = "Styles";
                            break;
                        }
                    case TreeGroups.SMSBackgrounds:
                        {
                            result = "Background";
                            break;
                        }
                    case TreeGroups.SMSFontStyle:
                        {
                            result = "Font Style";
                            break;
                        }
                    case TreeGroups.SMSImages:
                        {
                            result = "Images";
                            break;
                        }
                    case TreeGroups.SMSButton:
                        {
                            result = "Buttons";
                            break;
                        }
                    case TreeGroups.SMSBranding:
                        {
                            result = "Branding";
                            break;
                        }
                    case TreeGroups.SMSFunctionality:
                        {
                            result = "Functionality";
                            break;
                        }
                    case TreeGroups.GPSStyles:
                        {
                            result = "Styles";
                            break;
                        }
                    case TreeGroups.GPSBackgrounds:
                        {
                            result = "Background";
                            break;
                        }
                    case TreeGroups.GPSFontStyle:
                        {
                            result = "Font Style";
                            break;
                        }
                    case TreeGroups.GPSImages:
                        {
                            result = "Images";
                            break;
                        }
                    case TreeGroups.GPSButton:
                        {
                            result = "Buttons";
                            break;
                        }
                    case TreeGroups.GPSBranding:
                        {
                            result = "Branding";
                            break;
                        }
                    case TreeGroups.GPSFunctionality:
                        {
                            result = "Functionality";
                            break;
                        }
                    case TreeGroups.SingleApp:
                        {
                            result = "SingleApp";
                            break;
                        }
                    // Reached only for a TreeGroup value outside the enum, which leaves the label
                    // empty.
                    default:
                        {
                            break;
                        }
                }

                return result;
            }
        }
        /// <summary>
        /// Gives the application name for the XML group; a value outside the enum gives an empty
        /// string.
        /// </summary>
        public string XmlName
        {
            get
            {
                string result = string.Empty;

                switch (XmlGroup)
                {
                    case XmlGroups.Generic:
                        {
                            result = "Generic";
                            break;
                        }
                    case XmlGroups.WM:
                        {
                            result = "Wireless Manager";
                            break;
                        }
                    case XmlGroups.SMS:
                        {
                            result = "SMS Utility";
                            break;
                        }
                    case XmlGroups.GPS:
                        {
                            result = "GPS Utility";
                            break;
                        }
                    case XmlGroups.SingleApp:
                        {
                            result = "SingleApp";
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }

                return result;
            }
        }

        public CustomLevel CustLevel { get; set; }

        /// <summary>
        /// A null slot means the level is unset. For ImageStrip the slots hold System.Drawing
        /// images, which CurrentValue casts to Bitmap.
        /// </summary>
        public object GenericValue { get; set; }
        public object OEMValue { get; set; }
        public object OperatorValue { get; set; }

        /// <summary>
        /// String entry point used for editing. It tracks a single original value so that a chain
        /// of edits back to the start clears the change flag.
        /// </summary>
        public string Value
        {
            get { return m_value; }
            set
            {
                // The incoming value must not be null, because Equals is called on it. Setting the
                // same string again does nothing at all.
                if (!value.Equals(m_value))
                {
                    // Store original value if not changed yet
                    if (!HasChanged)
                    {
                        // Only the first change records the original. For example, with original
                        // "10", setting "12" marks the property changed, setting "15" keeps the
                        // flag and keeps "10" as the original, and setting "10" again clears the
                        // flag.
                        m_originalValue = m_value;
                        HasChanged = true;
                        FirePropertyChanged("HasChanged");
                        // Raised on the project as well, so that any project-wide changed
                        // indicator re-reads its state.
                        CustomizationManager.Instance.Project.RaisePropertyChanged("HasChanged");
                    }
                    // check if reversing a change
                    else if (value.Equals(m_originalValue))
                    {
                        HasChanged = false;
                        FirePropertyChanged("HasChanged");
                        CustomizationManager.Instance.Project.RaisePropertyChanged("HasChanged");
                    }

                    // m_value is assigned before parsing. If parsing yields null, or no matching
                    // property exists on the target, it keeps the raw input; otherwise
                    // SetValue(object) replaces it with the formatted form.
                    m_value = value;
                    // m_value is a string, so this calls the parsing overload.
                    SetValue(m_value);
                }
            }
        }

        /// <summary>
        /// Names the highest level that holds a value, regardless of CustLevel. With only
        /// GenericValue and OEMValue set, it returns "OEM".
        /// </summary>
        public string CustomizationLevel
        {
            get
            {
                if (OperatorValue != null)
                {
                    return "Operator";
                }
                
                if (OEMValue != null)
                {
                    return "OEM";
                }
                
                return "Generic";
            }
        }

        /// <summary>
        /// Object-level counterparts of m_value and m_originalValue, used only by the CurrentValue
        /// setter.
        /// </summary>
        object m_currentValue;
        object m_originalCurrentValue;

        /// <summary>
        /// Returns the effective value with precedence Operator, then OEM, then Generic. For
        /// ImageStrip the stored bitmap is converted on every read, so each get returns a new
        /// BitmapSource.
        /// </summary>
        public object CurrentValue
        {
            get
            {

                if (OperatorValue != null)
                {
                    if (Type == PropType.ImageStrip)
                    {
                        return CreateBitmapSourceFromBitmap((System.Drawing.Bitmap)OperatorValue);
                    }
                    return OperatorValue;
                }
                
                if (OEMValue != null)
                {
                    if (Type == PropType.ImageStrip)
                    {
                        return CreateBitmapSourceFromBitmap((System.Drawing.Bitmap)OEMValue);
                    }
                    
                    return OEMValue;
                }
                
                if (Type == PropType.ImageStrip)
                {
                    return CreateBitmapSourceFromBitmap((System.Drawing.Bitmap)GenericValue);
                }

                return GenericValue;
            }
            set
            {
                // Seeded lazily from the effective value on the first set, so the first comparison
                // is made against what was being displayed.
                if (m_currentValue == null)
                {
                  m_currentValue = CurrentValue;
                }

                // Objects are compared by reference here and below, so two separately boxed 5s
                // count as different values and mark a change.
                if (m_currentValue != value)
                {
                    // Store original value if not changed yet
                    if (!HasChanged)
                    {
                        m_originalCurrentValue = m_currentValue;
                        HasChanged = true;
                        FirePropertyChanged("HasChanged");
                        CustomizationManager.Instance.Project.RaisePropertyChanged("HasChanged");
                    }
                    // check if reversing a change
                    else if (value == m_originalCurrentValue)
                    {
                        HasChanged = false;
                        FirePropertyChanged("HasChanged");
                        CustomizationManager.Instance.Project.RaisePropertyChanged("HasChanged");
                    }

                    m_currentValue = value;
                    // m_currentValue is typed object, so this calls the storing overload directly
                    // and skips parsing.
                    SetValue(m_currentValue);
                }
            }
        }

        /// <summary>
        /// Subscribes to each member's PropertyChanged. Any member change, whatever property it
        /// names, is re-raised here as "HasChanged", so bindings re-read the aggregated flag.
        /// </summary>
        public List<CustomizationProperty> PropertyGroup { get
        {
            return m_propertyGroup;
        } set
        { 
            m_propertyGroup = value; 
            
            if (m_propertyGroup != null)
            {
                foreach (CustomizationProperty p in m_propertyGroup)
                {
                    p.PropertyChanged += new PropertyChangedEventHandler(FirePropertyChanged);
                }
            }
        } }

        /// <summary>
        /// Handler-shaped overload that ignores the sender and the property name of the member
        /// event.
        /// </summary>
        private void FirePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.FirePropertyChanged("HasChanged");
        }

        public CustomizationProperty()
        {
            IsValid = true;
        }

        /// <summary>
        /// Clears only this object's own flag and does not notify the project. For a FontGroup the
        /// getter still reports changed members until each member accepts its own changes. The next
        /// Value change records a fresh original because the flag is false.
        /// </summary>
        public void AcceptChanges()
        {
            HasChanged = false;
            FirePropertyChanged("HasChanged");
        }

        /// <summary>
        /// Exposes the enum as its ordinal for binding, for example Image gives 1. Values assigned
        /// to it are discarded.
        /// </summary>
        public int TypeNumber { get { return (int)Type; } set { } }

        /// <summary>
        /// Convert a string and set the property
        /// </summary>
        /// <param name="p"></param>
        public void SetValue(string p)
        {
            // Stays null for failed parses, missing files and types without a case. In every such
            // case the SetValue(object) call below returns without storing anything.
            object newValue = null;

            switch (Type)
            {
                case PropType.boolean:
                    {
                        newValue = ParseBool(p);
                        break;
                    }
                case PropType.FontFamily:
                    {
                        newValue = ParseFontFamily(p);
                        break;
                    }
                case PropType.Image:
                    {
                        // A path that does not exist gives null, so the stored image stays
                        // unchanged.
                        newValue = loadImageFromFile(p);
                        break;
                    }
                case PropType.ImageStrip:
                    {
                        newValue = LoadImageStripFromFile(p);
                        break;
                    }
                case PropType.Int:
                    {
                        newValue = ParseInt(p);
                        break;
                    }
                case PropType.ComboBoxInt:
                    {
                        newValue = ParseInt(p);
                        break;
                    }
                case PropType.Text:
                    {
                        newValue = p;
                        break;
                    }
                case PropType.Xaml:
                    {
                        newValue = ConvertXamlToWPFObject(p);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            SetValue(newValue);
        }

        /// <summary>
        /// Set property value
        /// </summary>
        /// <param name="obj"></param>
        public void SetValue(object obj)
        {
            // A null value is ignored completely: no slot, target or notification is touched.
            if (obj != null)
            {
                IsValid = true;

                // Only the slot for the current level is written; the other levels keep their
                // values.
                switch (CustLevel)
                {
                    case CustomLevel.Generic:
                        {
                            GenericValue = obj;
                            break;
                        }
                    case CustomLevel.OEM:
                        {
                            OEMValue = obj;
                            break;
                        }
                    case CustomLevel.Operator:
                        {
                            OperatorValue = obj;
                            break;
                        }
                }

                // get target object for customization
                ICustomization target = null;
                // A group outside the enum leaves the target null.
                switch (XmlGroup)
                {
                    case XmlGroups.Generic:
                        {
                            target = Calvalin.Mbm.MbmPresentation.Customization.Modem;
                            break;
                        }
                    case XmlGroups.WM:
                        {
                            target = Calvalin.Mbm.MbmPresentation.Customization.Modem;
                            break;
                        }
                    case XmlGroups.SMS:
                        {
                            target = Calvalin.Mbm.MbmPresentation.Customization.Messaging;
                            break;
                        }
                    case XmlGroups.GPS:
                        {
                            target = Calvalin.Mbm.MbmPresentation.Customization.Positioning;
                            break;
                        }
                    case XmlGroups.SingleApp:
                        {
                            target = Calvalin.Mbm.MbmPresentation.Customization.SingleApp;
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }

                //get the property to write to
                PropertyDescriptor property = TypeDescriptor.GetProperties(target).Cast<PropertyDescriptor>().Where(property1 => property1.DisplayName.Equals(PropertyName)).Count() == 1 ? TypeDescriptor.GetProperties(target).Cast<PropertyDescriptor>().Where(property1 => property1.DisplayName.Equals(PropertyName)).First() : null;

                // The property is looked up by matching DisplayName against PropertyName, and is
                // used only when exactly one property matches. With zero or several matches
                // nothing is written to the target, m_value is not rebuilt and no notifications
                // fire, although the level slot above has already been updated.
                if (property != null)
                {
                    // set the property
                    property.SetValue(target, obj);
                    // Notifies listeners on the customization object, which is separate from this
                    // property's own notifications.
                    target.RaisePropertyChanged(PropertyName);

                    // Modem to messaging and positioning
                    if (XmlGroup == XmlGroups.Generic)
                    {
                        // Generic values are mirrored into Messaging and Positioning using the
                        // descriptor that was found on the Modem object.
                        ICustomization realTarget = target;
                        target = Calvalin.Mbm.MbmPresentation.Customization.Messaging;
                        property.SetValue(target, obj);
                        target.RaisePropertyChanged(PropertyName);
                        target = Calvalin.Mbm.MbmPresentation.Customization.Positioning;
                        property.SetValue(target, obj);
                        target.RaisePropertyChanged(PropertyName);
                        target = realTarget;
                    }

                    // Special for SMSApplicationTitle
                    if (property.Name.Equals("SMSApplicationTitle"))
                    {
                        // The SMS application title is also copied onto Modem. This check uses the
                        // descriptor's Name, while the lookup above matched on DisplayName.
                        property.SetValue(Calvalin.Mbm.MbmPresentation.Customization.Modem, obj);
                        Calvalin.Mbm.MbmPresentation.Customization.Modem.RaisePropertyChanged("SMSApplicationTitle");
                    }

                    // The field is written directly rather than through Value, so rebuilding the
                    // string does not alter HasChanged.
                    m_value = GetValue();

                    FirePropertyChanged("Value");
                    FirePropertyChanged("CurrentValue");
                    FirePropertyChanged("CustomizationLevel");
                }
            }
        }

        /// <summary>
        /// Get property value as a string, this to be able to set all as string in customization xml files
        /// </summary>
        public string GetValue()
        {
            // Formats only the slot chosen by CustLevel, not the effective value, so an unset slot
            // gives an empty string. Image, ImageStrip, FontWeight and FontGroup have no case
            // below and also give an empty string.
            object obj = null;

            switch (CustLevel)
            {
                case CustomLevel.Generic:
                    {
                        obj = GenericValue;
                        break;
                    }
                case CustomLevel.OEM:
                    {
                        obj = OEMValue;
                        break;
                    }
                case CustomLevel.Operator:
                    {
                        obj = OperatorValue;
                        break;
                    }
            }

            string result = string.Empty;

            if (obj != null)
            {
                switch (Type)
                {
                    case PropType.Xaml:
                        {
                            result = ConvertWPFObjectToXaml(obj);
                            break;
                        }
                    case PropType.Text:
                        {
                            // A stored value that is not a string gives null here instead of text.
                            result = obj as string;
                            break;
                        }
                    case PropType.Int:
                        {
                            result = obj.ToString();
                            break;
                        }
                    case PropType.FontFamily:
                        {
                            // The value must be a FontFamily; Source returns the family name it
                            // was built from.
                            result = ((FontFamily)obj).Source;
                            break;
                        }
                    case PropType.boolean:
                        {
                            result = obj.ToString();
                            break;
                        }
                    case PropType.ComboBoxInt:
                        {
                            result = obj.ToString();
                            break;
                        }
                }
            }

            return result;
        }

        /// <summary>
        /// Re-applies the effective value (Operator, then OEM, then Generic) to the target object.
        /// Unlike SetValue, it looks the property up with Find by name ignoring case, does not
        /// mirror Generic values into Messaging and Positioning, and writes an ImageStrip bitmap
        /// unconverted.
        /// </summary>
        public void UpdateGUICustimization()
        {
            ICustomization target = null;
            switch (XmlGroup)
            {
                case XmlGroups.Generic:
                    {
                        target = Calvalin.Mbm.MbmPresentation.Customization.Modem;
                        break;
                    }
                case XmlGroups.WM:
                    {
                        target = Calvalin.Mbm.MbmPresentation.Customization.Modem;
                        break;
                    }
                case XmlGroups.SMS:
                    {
                        target = Calvalin.Mbm.MbmPresentation.Customization.Messaging;
                        break;
                    }
                case XmlGroups.GPS:
                    {
                        target = Calvalin.Mbm.MbmPresentation.Customization.Positioning;
                        break;
                    }
                case XmlGroups.SingleApp:
                    {
                        target = Calvalin.Mbm.MbmPresentation.Customization.SingleApp;
                        break;
                    }
            }

            PropertyDescriptor property = TypeDescriptor.GetProperties(target).Find(PropertyName, true);
            object obj = null;

            // find which level to take value from
            if (OperatorValue != null)
            {
                obj = OperatorValue;
            }
            else if (OEMValue != null)
            {
                obj = OEMValue;
            }
            else
            {
                obj = GenericValue;
            }

            // Nothing is written when no property matches or when every level is null.
            if (property != null && obj != null)
            {
                // set the property
                property.SetValue(target, obj);
                target.RaisePropertyChanged(PropertyName);
            }
        }

        /// <summary>
        /// Lets other code raise this object's PropertyChanged under any name.
        /// </summary>
        public void RaisePropertyChanged(string p)
        {
            FirePropertyChanged(p);
        }

        #region Private methods

        /// <summary>
        /// Convert an XAML string to a WPF object
        /// </summary>
        /// <param name="xaml"></param>
        /// <returns></returns>
        private object ConvertXamlToWPFObject(string xaml)
        {
            // Strips any declaration of the default presentation namespace and then inserts
            // exactly one into the root tag. Input with or without the namespace therefore ends up
            // with a single declaration.
            xaml = xaml.Replace("xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"", "");

            object obj;

            int i1 = xaml.IndexOf(">");
            int i2 = xaml.IndexOf("/>");
            int xmlIndex = 0;

            // The root's start tag ends at the first ">" unless a "/>" comes earlier. For
            // "<SolidColorBrush Color=\"Red\"/>", the first ">" is the one inside "/>", so i1 = i2
            // + 1, the else branch picks i2, and the namespace goes before "/>". For
            // "<Border><Grid/></Border>", i1 = 7 comes first and the namespace goes before that
            // ">".
            if (i1 < i2 && i1 > 0)
            {
                xmlIndex = i1;
            }
            else
            {
                // Without any "/>", i2 is -1 and i1 is used. A string with neither ">" nor "/>"
                // gives -1, and Insert then throws ArgumentOutOfRangeException, which the catch
                // below does not handle.
                xmlIndex = i2 > 0 ? i2 : i1;
            }

            xaml = xaml.Insert(xmlIndex, " xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" ");

            try
            {
                // The object returned is the one produced by Load. A XamlParseException from
                // either call marks the property invalid and returns null.
                obj = XamlReader.Parse(xaml);
                obj = XamlReader.Load(new MemoryStream(Encoding.UTF8.GetBytes(xaml)));
                IsValid = true;
                FirePropertyChanged("IsValid");
            }
            catch (XamlParseException)
            {
                obj = null;
                IsValid = false;
                FirePropertyChanged("IsValid");
            }

            return obj;
        }

        private string ConvertWPFObjectToXaml(object wpfObject)
        {
            // Serializes with indentation; the output is the stored string form of a Xaml
            // property.
            StringBuilder _xamlStringBuilder = new StringBuilder();
            XmlWriterSettings _writerSettings = new XmlWriterSettings();
            _writerSettings.Indent = true;

            XmlWriter _xmlTextWriter = XmlWriter.Create(_xamlStringBuilder, _writerSettings);
            XamlWriter.Save(wpfObject, _xmlTextWriter);

            string xaml = _xamlStringBuilder.ToString();
            // Removes everything up to and including the first CRLF, which is the XML declaration
            // that XmlWriter writes by default.
            xaml = xaml.Remove(0, (xaml.IndexOf("\r\n")) + 2);
            // Dropping the namespace gives the form that ConvertXamlToWPFObject expects, since
            // that method inserts the namespace again when parsing.
            xaml = xaml.Replace("xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"", "");
            return xaml;
        }

        /// <summary>
        /// Decodes the file with System.Drawing and converts the result into a WPF ImageSource. A
        /// path that does not exist returns null.
        /// </summary>
        private ImageSource loadImageFromFile(string filePath)
        {
            // Check for existing file
            if (File.Exists(filePath))
            {
                if (!filePath.EndsWith(".ico"))
                {
                    Stream imageStreamSource;
                    imageStreamSource = new FileStream(filePath, FileMode.Open);
                    imageStreamSource.Seek(0, SeekOrigin.Begin);
                    System.Drawing.Image imgPhotoTest = System.Drawing.Image.FromStream(imageStreamSource);
                    ImageSource tempImage = Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)imgPhotoTest).GetHbitmap(), System.IntPtr.Zero, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                    imageStreamSource.Close();
                    return tempImage;
                }
                else
                {
                    Stream imageStreamSource;
                    imageStreamSource = new FileStream(filePath, FileMode.Open);
                    imageStreamSource.Seek(0, SeekOrigin.Begin);
                    System.Drawing.Image imgPhotoTest = System.Drawing.Image.FromStream(imageStreamSource);
                    ImageSource tempImage = Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)imgPhotoTest).GetHbitmap(), System.IntPtr.Zero, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                    imageStreamSource.Close();
                    return tempImage;
                }
            }
            return null;
        }

        /// <summary>
        /// Keeps the raw System.Drawing image; CurrentValue converts it to a BitmapSource on each
        /// read.
        /// </summary>
        private object LoadImageStripFromFile(string filePath)
        {
            // Check for existing file
            if (File.Exists(filePath))
            {
                return System.Drawing.Image.FromFile(filePath);
            }
            return null;
        }

        /// <summary>
        /// For example, "42" gives a boxed 42 and IsValid true, while "abc" gives null and IsValid
        /// false, which leaves the stored value unchanged.
        /// </summary>
        private object ParseInt(string p)
        {
            int result = 0;
            IsValid = int.TryParse(p, out result);
            FirePropertyChanged("IsValid");
            return IsValid ? (object)result : null;
        }

        /// <summary>
        /// new never yields null, so IsValid is set to true whenever the constructor returns.
        /// </summary>
        private object ParseFontFamily(string p)
        {
            FontFamily result = new FontFamily(p);
            IsValid = (result != null);
            FirePropertyChanged("IsValid");
            return result;
        }

        /// <summary>
        /// Releases the GDI bitmap handle that GetHbitmap creates.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(System.IntPtr hObject);

        /// <summary>
        /// The finally block frees the handle even when the conversion throws.
        /// </summary>
        private static BitmapSource CreateBitmapSourceFromBitmap(System.Drawing.Bitmap bitmap)
        {
            System.IntPtr hBitmap = bitmap.GetHbitmap();
            try
            {
                return Imaging.CreateBitmapSourceFromHBitmap(hBitmap, System.IntPtr.Zero, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                DeleteObject(hBitmap);
            }
        }

        /// <summary>
        /// Works like ParseInt. An unparseable string gives null, so the stored flag is kept.
        /// </summary>
        private object ParseBool(string p)
        {
            bool result = false;
            IsValid = bool.TryParse(p, out result);
            FirePropertyChanged("IsValid");
            return IsValid ? (object)result : null;
        }

        #endregion

        #region Overrides for ModelObjectBase

        /// <summary>
        /// Commands are always enabled.
        /// </summary>
        protected override bool mCanExecute
        {
            get { return true; }
        }

        /// <summary>
        /// This object handles no commands.
        /// </summary>
        protected override void HandleCommandExecute(string message )   {   }

        #endregion
    }
}
