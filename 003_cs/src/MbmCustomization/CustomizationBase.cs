/*
 * Fills a customization object's properties from XML and image resources embedded in this class's
 * assembly, matching each XML element or image file name to a property by name through
 * TypeDescriptor. UpdateCustomization applies the layers in a fixed order: generic, then OEM, then
 * the operator found in OM.xml. A later layer overwrites an earlier value, and a missing resource
 * leaves the previous value. Text values go through a type converter, or are parsed as XAML when
 * they start with '<', and are frozen when possible. Setting either System.Drawing image strip
 * splits it into WPF images and raises change notifications for the derived properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace Calvalin.Mbm.Customization
{
    /// <summary>
    /// Base of the customization classes (WM, SMS, GPS, single app). Holds the customization
    /// values common to all applications (ICustomization) and sets the values of a customization
    /// object from the customization of the assembly: first the generic customization
    /// (Customization.xml and the images under "Logic.Resources."), then the OEM customization
    /// (OEMGeneric.cust.xml) and the customization of the operator whose network (MCC and MNC)
    /// OM.xml maps to a folder (&lt;Folder&gt;.cust.xml and &lt;Folder&gt;.&lt;image&gt;), as the
    /// customization tool writes them.
    /// </summary>
    public class CustomizationBase : INotifyPropertyChanged, ICustomization
    {
        #region Fields

        /// <summary>
        /// Prefix of the resource names of Customization.xml, OM.xml and the OEM and operator
        /// resources.
        /// </summary>
        private const string RESOURCE_PREFIX = "Calvalin.Mbm.Customization.";
        /// <summary>
        /// Used as a whole resource-name prefix and not appended to RESOURCE_PREFIX, so a generic
        /// image is looked up as "Logic.Resources.WMHelpIcon.png".
        /// </summary>
        private const string GENERIC_IMAGE_PREFIX = "Logic.Resources.";
        /// <summary>
        /// Gives the resources "OEMGeneric.cust.xml" and "OEMGeneric.&lt;image&gt;" under
        /// RESOURCE_PREFIX.
        /// </summary>
        private const string OEM_FOLDER = "OEMGeneric";
        /// <summary>
        /// Frame count of the waiting dots strip; the WaitingDotsImageStrip setter reads frames 0
        /// to 3, so it relies on this being 4.
        /// </summary>
        private const int WAITING_DOTS_IMAGE_STRIP_COUNT = 4;

        /// <summary>
        /// Reset on each UpdateCustomization and set only when OM.xml has a matching operator, so
        /// it stays empty when no operator matched.
        /// </summary>
        private string mOperator = string.Empty;
        /// <summary>
        /// The strips are kept as set; their split WPF frames live in the ImageSource fields below
        /// and are exposed read-only.
        /// </summary>
        private System.Drawing.Image mWaitingDotsImageStrip;
        private System.Drawing.Image mAnimationCircleImageStrip;
        private ImageSource mImageWaitingDots1;
        private ImageSource mImageWaitingDots2;
        private ImageSource mImageWaitingDots3;
        private ImageSource mImageWaitingDots4;
        private ImageSource mImageAnimationCircleSeries;

        /// <summary>
        /// Static, so one lazily built dictionary is shared by every instance and every SetImages
        /// call.
        /// </summary>
        private static Dictionary<string, string> mImageNames;

        #endregion

        #region Image names

        /// <summary>
        /// File names of the customization images, by the name of their property.
        /// </summary>
        public static Dictionary<string, string> ImageNames
        {
            get
            {
                // Built on first access only; later calls return the same dictionary.
                if (mImageNames == null)
                {
                    mImageNames = new Dictionary<string, string>();
                    // Each property name maps to its file name with ".png", e.g. "WMHelpIcon" to
                    // "WMHelpIcon.png". Dictionary.Add throws on a duplicate key, so a name listed
                    // twice here or in both arrays would fail on first access.
                    foreach (string name in new string[] { "GenericMainBgImage", "WMHelpIcon", "WMMainIcon", "WMMobileBroadbandBlack", "WMSmsLinkIcon",
                        "WMUploadIcon", "WMDownloadIcon", "WMDurationIcon", "WMStatusImageStrip", "WMTrayImageStrip", "SMSMainIcon", "SMSInboxIcon",
                        "SMSDraftIcon", "SMSOutboxIcon", "SMSSentIcon", "SMSNewSms", "SMSNewSmsAnimation", "SMSHomeIcon", "SMSOfficeIcon", "SMSMobileIcon",
                        "SMSOtherIcon", "SMSSavedOnSimIcon", "SMSNotSavedOnSimIcon", "SMSDeleteIcon", "SMSSaveIcon", "SMSSendIcon", "SMSForwardIcon",
                        "SMSReplyIcon", "SMSRestoreIcon", "SMSClearIcon", "SMSResendIcon", "SMSCloseIcon", "SMSEditIcon", "SMSContactsIcon",
                        "SMSContactsAddIcon", "SMSGroupsIcon", "SMSGroupsAddIcon", "GPSMainIcon", "GPSLogoBlack", "GPSConnectedImage",
                        "GPSDisconnectedImage", "OperatorLogo" })
                    {
                        mImageNames.Add(name, name + ".png");
                    }
                    // These names map to ".ico" files, e.g. "HelpIcon" to "HelpIcon.ico".
                    foreach (string name in new string[] { "HelpIcon", "WMApplicationIcon", "SMSApplicationIcon", "GPSApplicationIcon", "SAApplicationIcon" })
                    {
                        mImageNames.Add(name, name + ".ico");
                    }
                }
                return mImageNames;
            }
        }

        #endregion

        #region ICustomization Members

        /// <summary>
        /// These auto-properties are public and writable, so SetValues can set any of them from an
        /// XML element of the same name. They raise no change notification themselves, which is why
        /// UpdateCustomization ends with RaisePropertyChangedAll.
        /// </summary>
        public bool GPSShowNoFixTimerPopUp { get; set; }
        public bool NeverDisplayNoNetwork { get; set; }
        public bool RunInSingleAppMode { get; set; }
        public bool WMShowHelpLink { get; set; }
        public bool WMShowGpsLink { get; set; }
        public bool WMShowRoamingAgreed { get; set; }
        /// <summary>
        /// A Brush can be given as XAML markup or as converter text such as "#FF336699".
        /// </summary>
        public Brush SMSInfoMessageBG { get; set; }
        public Brush SMSMessageHeaderColor { get; set; }
        public Brush SMSMessageContentBG { get; set; }
        public Brush SMSMessageContentColor { get; set; }
        public Brush SMSToolButtonStrokeColor { get; set; }
        public Brush SMSToolButtonMouseOverColor { get; set; }
        public Brush SMSToolButtonPressedColor { get; set; }
        /// <summary>
        /// SMSCloseIcon, SMSNewSmsAnimation and GenericMainBgImage are ImageNames keys, so
        /// SetImages loads them from their .png resource; SMSApplicationIcon loads from its .ico.
        /// </summary>
        public ImageSource SMSCloseIcon { get; set; }
        public ImageSource SMSApplicationIcon { get; set; }
        public ImageSource SMSNewSmsAnimation { get; set; }
        public bool SMSShowSmsDataPath { get; set; }
        /// <summary>
        /// Font sizes are parsed by the Int32 converter in the invariant culture, e.g. "12".
        /// </summary>
        public int SMSMessageContentFontSize { get; set; }
        public int SMSMessageHeaderFontSize { get; set; }
        /// <summary>
        /// FontWeight text such as "Bold" is read by its type converter.
        /// </summary>
        public FontWeight SMSMessageHeaderFontWeight { get; set; }
        public FontWeight SMSMessageContentFontWeight { get; set; }
        public string SMSApplicationTitle { get; set; }
        public bool UseImageAsMainBackground { get; set; }
        public ImageSource GenericMainBgImage { get; set; }
        public Brush GenericMainWindowBgColor { get; set; }
        public Brush GenericMessageBoxBGColor { get; set; }
        public Brush GenericOtherWindowsBgColor { get; set; }
        public Brush GenericMainTabPassiveBgColor { get; set; }
        public Brush GenericMainTabActiveBgColor { get; set; }
        public Brush GenericMainTabMouseOverBgColor { get; set; }
        public Brush GenericMainTabBorderColor { get; set; }
        public Brush GenericInnerTabPassiveBgColor { get; set; }
        public Brush GenericInnerTabActiveBgColor { get; set; }
        public Brush GenericInnerTabMouseOverBgColor { get; set; }
        public Brush GenericGroupBoxBorderColor { get; set; }
        public Brush GenericDisabledColor { get; set; }
        public Brush GenericAppTitleFontColor { get; set; }
        public int GenericAppTitleFontSize { get; set; }
        public FontWeight GenericAppTitleFontWeight { get; set; }
        public Brush GenericInitializingFontColor { get; set; }
        public int GenericInitializingFontSize { get; set; }
        public FontWeight GenericInitializingFontWeight { get; set; }
        public Brush GenericContentFontColor { get; set; }
        public int GenericContentFontSize { get; set; }
        public FontWeight GenericContentFontWeight { get; set; }
        public Brush GenericHeaderFontColor { get; set; }
        public int GenericHeaderFontSize { get; set; }
        public FontWeight GenericHeaderFontWeight { get; set; }
        public Brush GenericMainTabFontColor { get; set; }
        public int GenericMainTabFontSize { get; set; }
        public FontWeight GenericMainTabFontWeight { get; set; }
        public Brush GenericInnerTabFontColor { get; set; }
        public int GenericInnerTabFontSize { get; set; }
        public FontWeight GenericInnerTabFontWeight { get; set; }
        public Brush GenericInnerTabLinkFontColor { get; set; }
        public int GenericInnerTabLinkFontSize { get; set; }
        public FontWeight GenericInnerTabLinkFontWeight { get; set; }
        public Brush GenericMessageBoxContentFontColor { get; set; }
        public int GenericMessageBoxContentFontSize { get; set; }
        public FontWeight GenericMessageBoxContentFontWeight { get; set; }
        public Brush GenericHelpLinkFontColor { get; set; }
        public int GenericHelpLinkFontSize { get; set; }
        public FontWeight GenericHelpLinkFontWeight { get; set; }
        /// <summary>
        /// InitImage and the MessageBox images are not ImageNames keys, so SetImages never assigns
        /// them; only an XML element of the same name can.
        /// </summary>
        public ImageSource InitImage { get; set; }
        public ImageSource MessageBoxExclamationImage { get; set; }
        public ImageSource MessageBoxForbiddenImage { get; set; }
        public ImageSource MessageBoxInfoImage { get; set; }
        public ImageSource MessageBoxQuestionImage { get; set; }
        public ImageSource MessageBoxWarningImage { get; set; }
        public ImageSource MessageBoxErrorImage { get; set; }
        public ImageSource MessageBoxStopImage { get; set; }
        public ImageSource WMHelpIcon { get; set; }
        public ImageSource HelpIcon { get; set; }
        public ImageSource ActivationReminderTorritixLogo { get; set; }
        public ImageSource ActivationReminderIXNOTIALogo { get; set; }
        public ImageSource ActivationReminderGalrotroLogo { get; set; }
        public Brush GenericNeutralButtonColor { get; set; }
        public Brush GenericDisabledButtonColor { get; set; }
        public Brush GenericDisabledButtonStrokeColor { get; set; }
        public Brush GenericMouseOverButtonColor { get; set; }
        public Brush GenericPressedButtonColor { get; set; }
        public Brush GenericButtonStrokeColor { get; set; }
        public Brush GenericButtonFontColor { get; set; }
        public int GenericButtonFontSize { get; set; }
        public FontWeight GenericButtonFontWeight { get; set; }

        /// <summary>
        /// Not an ImageNames key, so SetImages never assigns it.
        /// </summary>
        public System.Drawing.Image WaitingDotsImageStrip
        {
            get { return mWaitingDotsImageStrip; }
            set
            {
                mWaitingDotsImageStrip = value;
                // The value must be a non-null System.Drawing.Bitmap, because SplitImageStrip
                // reads its width and clones it. A 64 px wide strip gives four 16 px frames at x =
                // 0, 16, 32 and 48.
                List<ImageSource> images = SplitImageStrip(value, WAITING_DOTS_IMAGE_STRIP_COUNT);
                // Each frame is stored first, then the change is raised so bindings re-read the
                // matching read-only property.
                mImageWaitingDots1 = images[0]; OnPropertyChanged("ImageWaitingDots1");
                mImageWaitingDots2 = images[1]; OnPropertyChanged("ImageWaitingDots2");
                mImageWaitingDots3 = images[2]; OnPropertyChanged("ImageWaitingDots3");
                mImageWaitingDots4 = images[3]; OnPropertyChanged("ImageWaitingDots4");
            }
        }

        /// <summary>
        /// Read-only, so SetValues and SetImages skip it; it changes only through the
        /// WaitingDotsImageStrip setter.
        /// </summary>
        public ImageSource ImageWaitingDots1
        {
            get { return mImageWaitingDots1; }
        }

        public ImageSource ImageWaitingDots2
        {
            get { return mImageWaitingDots2; }
        }

        public ImageSource ImageWaitingDots3
        {
            get { return mImageWaitingDots3; }
        }

        public ImageSource ImageWaitingDots4
        {
            get { return mImageWaitingDots4; }
        }

        public System.Drawing.Image AnimationCircleImageStrip
        {
            get { return mAnimationCircleImageStrip; }
            set
            {
                mAnimationCircleImageStrip = value;
                // A count of 1 makes the frame width equal to the strip width, so the whole strip
                // becomes one frozen WPF image.
                mImageAnimationCircleSeries = SplitImageStrip(value, 1)[0];
                OnPropertyChanged("ImageAnimationCircleSeries");
            }
        }

        public ImageSource ImageAnimationCircleSeries
        {
            get { return mImageAnimationCircleSeries; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public wrapper, because OnPropertyChanged is protected.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Raises one notification for each property TypeDescriptor reports, read-only ones
        /// included, so every binding refreshes after a bulk update.
        /// </summary>
        public void RaisePropertyChangedAll()
        {
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(this))
            {
                OnPropertyChanged(property.Name);
            }
        }

        /// <summary>
        /// Sets the customization of the operator of the network (MCC and MNC) on the customization object.
        /// </summary>
        public void UpdateOperatorCustomization(string mccAndMnc, object cust)
        {
            // The values are set on cust, which can be any object, while the operator name is
            // stored on this instance.
            UpdateCustomization(mccAndMnc, cust);
        }

        /// <summary>
        /// The name of the operator whose customization is set; empty for none.
        /// </summary>
        public string GetOperator()
        {
            // Holds the Name attribute of the Operator element matched by the last update.
            return mOperator;
        }

        #endregion

        #region Protected Methods

        protected void OnPropertyChanged(string propertyName)
        {
            // Nothing is raised when no handler is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Sets the generic, OEM and operator customization values on the customization object.
        /// </summary>
        /// <param name="mccAndMnc">MCC and MNC of the network of the SIM (may be empty).</param>
        /// <param name="cust">The customization object.</param>
        protected void UpdateCustomization(string mccAndMnc, object cust)
        {
            // Resources always come from the assembly defining CustomizationBase, even when a
            // derived class lives in another assembly.
            Assembly assembly = Assembly.GetAssembly(typeof(CustomizationBase));

            // Order matters: each later SetValues or SetImages call overwrites properties set by
            // an earlier one, so the operator values win over the OEM values, which win over the
            // generic ones.
            SetValues(assembly, RESOURCE_PREFIX + "Customization.xml", cust);
            SetImages(assembly, GENERIC_IMAGE_PREFIX, cust);
            SetValues(assembly, RESOURCE_PREFIX + OEM_FOLDER + ".cust.xml", cust);
            SetImages(assembly, RESOURCE_PREFIX + OEM_FOLDER + ".", cust);

            // Cleared first so a previous operator's name does not survive a network with no
            // match.
            mOperator = string.Empty;
            XElement operatorElement = FindOperator(assembly, mccAndMnc);
            if (operatorElement != null)
            {
                // The matched element needs both a Name and a Folder attribute; a missing one
                // throws NullReferenceException when .Value is read.
                mOperator = operatorElement.Attribute("Name").Value;
                string folder = operatorElement.Attribute("Folder").Value;
                // With Folder="A", this reads "Calvalin.Mbm.Customization.A.cust.xml", and then
                // images such as "Calvalin.Mbm.Customization.A.WMHelpIcon.png".
                SetValues(assembly, RESOURCE_PREFIX + folder + ".cust.xml", cust);
                SetImages(assembly, RESOURCE_PREFIX + folder + ".", cust);
            }

            // Notifications are raised on cust, and only when it derives from CustomizationBase.
            CustomizationBase customization = cust as CustomizationBase;
            if (customization != null)
            {
                customization.RaisePropertyChangedAll();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The Operator element of OM.xml with an ImsiRef of the network.
        /// </summary>
        private static XElement FindOperator(Assembly assembly, string mccAndMnc)
        {
            Stream stream = assembly.GetManifestResourceStream(RESOURCE_PREFIX + "OM.xml");
            // Returns null when OM.xml is not embedded or mccAndMnc has fewer than five
            // characters, a 3-digit MCC plus at least a 2-digit MNC.
            if (stream == null || string.IsNullOrEmpty(mccAndMnc) || mccAndMnc.Length < 5)
            {
                return null;
            }

            using (stream)
            {
                XElement operatorMapping = XElement.Load(stream);
                // The first Operator in document order with any matching ImsiRef wins.
                return operatorMapping.Elements("Operator").FirstOrDefault(op => op.Elements("ImsiRef").Any(imsiRef =>
                {
                    // ThreeDigitMNC must be "true" or "false", because bool.Parse throws on
                    // anything else. It decides how many digits after the MCC form the MNC.
                    int mncLength = bool.Parse(imsiRef.Attribute("ThreeDigitMNC").Value) ? 3 : 2;
                    // The length check runs first, so Substring never runs past the end. For
                    // example, "26201" against MCC="262", MNC="1", ThreeDigitMNC="false" compares
                    // 262 to 262 and then "01" to 1. Because the comparison is numeric, leading
                    // zeros do not matter and this is a match. Non-numeric attributes or input
                    // make int.Parse throw.
                    return mccAndMnc.Length >= 3 + mncLength &&
                        int.Parse(imsiRef.Attribute("MCC").Value) == int.Parse(mccAndMnc.Substring(0, 3)) &&
                        int.Parse(imsiRef.Attribute("MNC").Value) == int.Parse(mccAndMnc.Substring(3, mncLength));
                }));
            }
        }

        /// <summary>
        /// Sets the values of a customization xml (an element per property) on the properties of the object.
        /// </summary>
        private static void SetValues(Assembly assembly, string resourceName, object cust)
        {
            Stream stream = assembly.GetManifestResourceStream(resourceName);
            // A missing resource leaves every property untouched.
            if (stream == null)
            {
                return;
            }

            XElement customizationDoc;
            using (stream)
            {
                // The whole XML is loaded before the stream is disposed.
                customizationDoc = XElement.Load(stream);
            }

            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(cust);
            // Only direct children count. An element's local name must equal a property name
            // exactly (ignoreCase is false), and unknown or read-only names are skipped silently.
            // Conversion errors are not caught and stop the remaining elements.
            foreach (XElement element in customizationDoc.Elements())
            {
                PropertyDescriptor property = properties.Find(element.Name.LocalName, false);
                if (property != null && !property.IsReadOnly)
                {
                    property.SetValue(cust, ConvertValue(property.PropertyType, element.Value));
                }
            }
        }

        /// <summary>
        /// Sets the customization images found under the prefix on the properties of the object.
        /// </summary>
        private static void SetImages(Assembly assembly, string prefix, object cust)
        {
            // Only the names in ImageNames are tried, not every resource under the prefix.
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(cust);
            foreach (KeyValuePair<string, string> imageName in ImageNames)
            {
                PropertyDescriptor property = properties.Find(imageName.Key, false);
                // Properties that the object lacks or cannot write are skipped without opening the
                // resource.
                if (property == null || property.IsReadOnly)
                {
                    continue;
                }

                // For example, the prefix "Logic.Resources." and "WMHelpIcon.png" give
                // "Logic.Resources.WMHelpIcon.png".
                Stream stream = assembly.GetManifestResourceStream(prefix + imageName.Value);
                if (stream == null)
                {
                    continue;
                }

                if (typeof(System.Drawing.Image).IsAssignableFrom(property.PropertyType))
                {
                    // A GDI+ image made by Image.FromStream needs its stream to stay open for the
                    // image's lifetime, so this branch does not close it.
                    property.SetValue(cust, System.Drawing.Image.FromStream(stream));
                }
                else
                {
                    // OnLoad decodes all pixels now, so the stream can be closed afterwards, and
                    // Freeze makes the frame immutable and usable from other threads.
                    BitmapFrame image = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                    image.Freeze();
                    property.SetValue(cust, image);
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Converts a customization xml value to the type of its property: a XAML element
        /// (e.g. a brush), or a value its type converter reads.
        /// </summary>
        private static object ConvertValue(Type type, string value)
        {
            if (type == typeof(string))
            {
                // Strings pass through untouched, whitespace included; every other type works on
                // the trimmed text.
                return value;
            }

            object result;
            string text = value.Trim();
            // A leading '<' means XAML markup, e.g. <SolidColorBrush Color="Red"/>.
            if (text.StartsWith("<"))
            {
                if (!text.Contains("xmlns="))
                {
                    // The default WPF namespace goes right after the element name. In
                    // "<SolidColorBrush Color=...", the first space is at index 16, giving
                    // "<SolidColorBrush xmlns=\"...\" Color=...". Without it XamlReader could not
                    // resolve the element.
                    int index = text.IndexOfAny(new char[] { ' ', '/', '>' });
                    text = text.Insert(index, " xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"");
                }
                result = XamlReader.Parse(text);
            }
            else
            {
                // The invariant culture keeps parsing independent of the user's locale, e.g. "14"
                // for int or "Bold" for FontWeight.
                result = TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
            }

            // Freezes brushes and other freezables so the shared values cannot be changed and can
            // be used across threads.
            Freezable freezable = result as Freezable;
            if (freezable != null && freezable.CanFreeze)
            {
                freezable.Freeze();
            }
            return result;
        }

        /// <summary>
        /// Splits an image strip into the given number of equal sized images.
        /// </summary>
        private static List<ImageSource> SplitImageStrip(System.Drawing.Image strip, int count)
        {
            List<ImageSource> images = new List<ImageSource>();
            System.Drawing.Bitmap bitmap = strip as System.Drawing.Bitmap;
            // This is integer division, so leftover columns are dropped: a 66 px strip with count
            // 4 gives 16 px frames and ignores columns 64 and 65.
            int width = strip.Width / count;
            for (int i = 0; i < count; i++)
            {
                // Cloning to 32bpp ARGB keeps the strip's transparency in each frame.
                System.Drawing.Bitmap part = bitmap.Clone(new System.Drawing.Rectangle(i * width, 0, width, strip.Height), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                // The frame goes through a GDI bitmap handle to become a WPF BitmapSource at full
                // size.
                ImageSource image = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(part.GetHbitmap(), IntPtr.Zero,
                    Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                image.Freeze();
                images.Add(image);
            }
            return images;
        }

        #endregion
    }
}
