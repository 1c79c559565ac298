/*
 * Holds the connection-manager window's customization values in a lazily created singleton, which
 * applies the customization for the last known network code when it is created. Most members are
 * plain settable colours, fonts, flags and images. Two image-strip setters slice one wide picture
 * into equal frames and fill the WPF state images and the tray icons from them. They raise a
 * property-change notification per item, so state images and tray icons stay null until their
 * strip is assigned.
 */
namespace Calvalin.Mbm.Customization
{
    using System;
    using System.Collections.Generic;
    using System.Drawing.Imaging;
    using System.Xml.Serialization;

    /// <summary>
    /// Implements both customization interfaces on top of CustomizationBase; UpdateCustomization
    /// and OnPropertyChanged used here are inherited.
    /// </summary>
    public class WMCustomization : CustomizationBase, IWMCustomization, ICustomization
    {
        /// <summary>
        /// Single shared instance; it is assigned before initialize runs, because initialize reads
        /// it.
        /// </summary>
        static WMCustomization m_instance;
        /// <summary>
        /// Number of equal-width frames in the status strip; the mapping in WMStatusImageStrip
        /// reads frames 0 to 14, so a strip yielding fewer frames fails there.
        /// </summary>
        internal const int MAIN_ICONS_IMAGE_STRIP_COUNT = 15;
        private const int WAITING_DOTS_IMAGE_STRIP_COUNT = 4; 
        #region Trays specials
        /// <summary>
        /// Current strip images; each setter disposes the previous one before storing the new
        /// value, so the instance takes ownership of whatever is assigned.
        /// </summary>
        private System.Drawing.Image m_wmStatusImageStrip;
        private System.Drawing.Image m_wmTrayImageStrip;
        #endregion
        /// <summary>
        /// State images cut from WMStatusImageStrip; null until that strip is assigned and refilled
        /// on each assignment.
        /// </summary>
        private System.Windows.Media.ImageSource imageInit;
        private System.Windows.Media.ImageSource imageModuleNotFound;
        private System.Windows.Media.ImageSource imageModuleNotResponding;
        private System.Windows.Media.ImageSource imageWarning;
        private System.Windows.Media.ImageSource imageWDisabled;
        private System.Windows.Media.ImageSource imageNoRadio;
        private System.Windows.Media.ImageSource imageNoService;
        private System.Windows.Media.ImageSource imageNoProfile;
        private System.Windows.Media.ImageSource imageSimError;
        private System.Windows.Media.ImageSource imageNoSim;
        private System.Windows.Media.ImageSource imageSimBlocked;
        private System.Windows.Media.ImageSource imageSimLock;
        private System.Windows.Media.ImageSource imageSimOk;
        private System.Windows.Media.ImageSource imageDisconnected;
        private System.Windows.Media.ImageSource imageConnected;
        private System.Windows.Media.ImageSource imageSimFound;
        private System.Windows.Media.ImageSource imageNetworkLock;
      
        /// <summary>
        /// Tray icons cut from WMTrayImageStrip; null until that strip is assigned.
        /// </summary>
        private System.Drawing.Icon iconInit;
        private System.Drawing.Icon iconModuleNotFound;
        private System.Drawing.Icon iconModuleNotResponding;
        private System.Drawing.Icon iconWarning;
        private System.Drawing.Icon iconWDisabled;
        private System.Drawing.Icon iconNoRadio;
        private System.Drawing.Icon iconNoService;
        private System.Drawing.Icon iconNoProfile;
        private System.Drawing.Icon iconSim;
        private System.Drawing.Icon iconSimLock;
        private System.Drawing.Icon iconOk;
        private System.Drawing.Icon iconDisconnected;
        private System.Drawing.Icon iconConnected;
        

        /// <summary>
        /// Applies the customization matching the last MCC and MNC held by the modem data; it
        /// dereferences m_instance, so it may run only after Instance has stored the new object.
        /// </summary>
        private static void initialize()
        {
            m_instance.UpdateCustomization(MbmFramework.Data.ModemData.GetLastMccAndMnc(), m_instance);
        }


        /// <summary>
        /// Default constructor
        /// </summary>
        protected WMCustomization()
        {
        }

        /// <summary>
        /// Static method to get an instance of the Connection Manager Customization
        /// </summary>
        /// <returns>WM Customization instance</returns>
        internal static WMCustomization Instance()
        {
            // The first call creates and initializes the instance; later calls return it
            // unchanged, so the MCC/MNC lookup happens only once.
            if (m_instance ==null)  
            {
                m_instance = new WMCustomization();
                initialize();
            }    
            return m_instance;
        }

        #region IWMCustomization Members
        /// <summary>
        /// The auto-properties below hold plain values with no checks; until set they keep their
        /// type defaults of null, false or 0.
        /// </summary>
        public System.Windows.Media.ImageSource OperatorLogo { get; set; }

        public string WMApplicationTitle { get; set; }

        public string AboutCopyrightText { get; set; }

        public string AboutSupportText { get; set; }

        public bool WMLoadDarkIcons { get; set; }

        public bool WMFunctionPossibleToChooseRAT { get; set; }

        public bool WMFunctionShowRadioSetting { get; set; }

        public bool WMFunctionShowRadioConnectionSetting { get; set; }

        public bool WMFuntionShowAutoConnectionSetting { get; set; }

        public bool WMDisplayHSPAnot3G { get; set; }

        public bool WMCloseConnectionWhenExitWM { get; set; }

        public bool WMShowFrequencyBandSelection { get; set; }

        public bool ShowOperatorLogoInRoaming { get; set; }

        public bool WMIsAllowedToAutoConnectOnWin7 { get; set; }

        public bool ActivationNotificationSupported { get; set; }

        public bool ActivationReminderSupported { get; set; }

        public int SMSNotificationTimeout { get; set; }
        public bool WMShowSimToolkitSettings { get; set; }

        public bool MaaaIXNOTIASimActivation { get; set; }
        public bool ImportedProfilesActive { get; set; }

        /// <summary>
        /// Set to TRUE to disable Start Menu Shortcts. 
        /// </summary>
        public bool RemoveStartMenuPath { get; set; }

        /// <summary>
        /// Checked on each read by looking for GpsUtility.exe in the application folder, so the
        /// answer follows the file system. The path is formed by plain concatenation, so
        /// ApplicationPath needs a trailing separator for it to point inside that folder.
        /// </summary>
        public bool IsGPSAviable
        {
            get
            {
                string path = MbmFramework.FileSystem.ApplicationPath + @"GpsUtility.exe";
                bool isAviable = System.IO.File.Exists(path);
                return isAviable;
            }
        }

        public bool WMDisplay3GWithUMTS { get; set; }

        public System.Windows.Media.Brush WMStatusWindowBgColor { get; set; }

        public System.Windows.Media.Brush WMStatusBarConnectedColor { get; set; }

        public System.Windows.Media.Brush WMStatusBarDisconnectedColor { get; set; }

        public System.Windows.Media.Brush WMStatusBarStrokeColor { get; set; }

        public System.Windows.Media.Brush WMMainPanelStrokeColor { get; set; }

        public int WMMainPanelStrokeThickness { get; set; }

        public System.Windows.Media.Brush WMTextboxFieldColor { get; set; }

        public int WMTextboxFieldFontSize { get; set; }

        public System.Windows.FontWeight WMTextboxFieldFontWeight { get; set; }

        public System.Windows.Media.Brush WMTextLinksColor { get; set; }

        public int WMTextLinksFontSize { get; set; }

        public System.Windows.FontWeight WMTextLinksFontWeight { get; set; }

        public System.Windows.Media.Brush WMTextOperatorColor { get; set; }

        public int WMTextOperatorFontSize { get; set; }

        public System.Windows.FontWeight WMTextOperatorFontWeight { get; set; }

        public System.Windows.Media.Brush WMTextServiceTypeColor { get; set; }

        public int WMTextServiceTypeFontSize { get; set; }

        public System.Windows.FontWeight WMTextServiceTypeFontWeight { get; set; }

        public System.Windows.Media.Brush StatusWindowTitleFontColor { get; set; }

        public int StatusWindowTitleFontSize { get; set; }

        public System.Windows.FontWeight StatusWindowTitleFontWeight { get; set; }

        public System.Windows.Media.Brush StatusWindowHeaderFontColor { get; set; }

        public int StatusWindowHeaderFontSize { get; set; }

        public System.Windows.FontWeight StatusWindowHeaderFontWeight { get; set; }

        public System.Windows.Media.Brush StatusWindowContentFontColor { get; set; }

        public int StatusWindowContentFontSize { get; set; }

        public System.Windows.FontWeight StatusWindowContentFontWeight { get; set; }

        public System.Windows.Media.Brush WMMainTabColor { get; set; }

        public int WMMainTabFontSize { get; set; }

        public System.Windows.FontWeight WMMainTabFontWeight { get; set; }

        public System.Windows.Media.Brush WMInnerTabColor { get; set; }

        public int WMInnerTabFontSize { get; set; }

        public System.Windows.FontWeight WMInnerTabFontWeight { get; set; }

        #region Images

        public System.Windows.Media.ImageSource WMApplicationIcon { get; set; }

        public System.Windows.Media.ImageSource WMMainIcon { get; set; }

        public System.Windows.Media.ImageSource WMMobileBroadbandBlack { get; set; }

        public System.Windows.Media.ImageSource WMMobileBroadbandWhite { get; set; }

        public System.Windows.Media.ImageSource WMSmsLinkIcon { get; set; }

        public System.Windows.Media.ImageSource WMGpsLinkIcon { get; set; }

        public System.Windows.Media.ImageSource WMUploadIcon { get; set; }

        public System.Windows.Media.ImageSource WMDownloadIcon { get; set; }

        public System.Windows.Media.ImageSource WMDurationIcon { get; set; }

        public System.Windows.Media.ImageSource WMRoaming { get; set; }

        public System.Windows.Media.ImageSource WMSearchingService { get; set; }

        public System.Windows.Media.ImageSource SMSNotificationArrow { get; set; }

        #region Main icons
        /// <summary>
        /// Read-only views of the fields filled by WMStatusImageStrip; bindings learn of new values
        /// through the notifications raised by that setter.
        /// </summary>
        public System.Windows.Media.ImageSource ImageInit
        {
            get { return imageInit; }
        }

        public System.Windows.Media.ImageSource ImageModuleNotFound
        {
            get { return imageModuleNotFound; }
        }

        public System.Windows.Media.ImageSource ImageModuleNotResponding
        {
            get { return imageModuleNotResponding; }
        }

        public System.Windows.Media.ImageSource ImageWarning
        {
            get { return imageWarning; }
        }

        public System.Windows.Media.ImageSource ImageWDisabled
        {
            get { return imageWDisabled; }
        }

        public System.Windows.Media.ImageSource ImageNoRadio
        {
            get { return imageNoRadio; }
        }

        public System.Windows.Media.ImageSource ImageNoService
        {
            get { return imageNoService; }
        }

        public System.Windows.Media.ImageSource ImageNoProfile
        {
            get { return imageNoProfile; }
        }

        public System.Windows.Media.ImageSource ImageSimError
        {
            get { return imageSimError; }
        }

        public System.Windows.Media.ImageSource ImageNoSim
        {
            get { return imageNoSim; }
        }

        public System.Windows.Media.ImageSource ImageSimBlocked
        {
            get { return imageSimBlocked; }
        }

        public System.Windows.Media.ImageSource ImageSimLock
        {
            get { return imageSimLock; }
        }

        public System.Windows.Media.ImageSource ImageSimOk
        {
            get { return imageSimOk; }
        }

        public System.Windows.Media.ImageSource ImageDisconnected
        {
            get { return imageDisconnected; }
        }

        public System.Windows.Media.ImageSource ImageConnected
        {
            get { return imageConnected; }
        }

        public System.Windows.Media.ImageSource ImageSimFound
        {
            get { return imageSimFound; }
        }

        public System.Windows.Media.ImageSource ImageNetworkLock
        {
            get { return imageNetworkLock; }
        }

        /// <summary>
        /// Read-only views of the icon fields filled by WMTrayImageStrip, notified the same way.
        /// </summary>
        public System.Drawing.Icon IconInit 
        {
            get { return iconInit; }
        }

        public System.Drawing.Icon IconModuleNotFound 
        {
            get { return iconModuleNotFound; }
        }

        public System.Drawing.Icon IconModuleNotResponding 
        {
            get { return iconModuleNotResponding; }
        }

        public System.Drawing.Icon IconWarning 
        {
            get { return iconWarning; }
        }

        public System.Drawing.Icon IconWDisabled 
        {
            get { return iconWDisabled; }
        }

        public System.Drawing.Icon IconNoRadio 
        {
            get { return iconNoRadio; }
        }

        public System.Drawing.Icon IconNoService 
        {
            get { return iconNoService; }
        }

        public System.Drawing.Icon IconNoProfile 
        {
            get { return iconNoProfile; }
        }

        public System.Drawing.Icon IconSim 
        {
            get { return iconSim; }
        }

        public System.Drawing.Icon IconSimLock 
        {
            get { return iconSimLock; }
        }

        public System.Drawing.Icon IconOk 
        {
            get { return iconOk; }
        }

        public System.Drawing.Icon IconDisonnected 
        {
            get { return iconDisconnected; }
        }

        public System.Drawing.Icon IconConnected 
        {
            get { return iconConnected; }
        }
        #endregion

        /// <summary>
        /// Assigning a strip replaces the previous one and rebuilds all state images from it. The
        /// ImageList filled by AddStrip only sets how many frames there are. Each frame's pixels
        /// are cloned from the original bitmap as 32-bit ARGB and turned into a WPF BitmapSource
        /// through a GDI bitmap handle.
        /// </summary>
        public System.Drawing.Image WMStatusImageStrip
        {
            get { return m_wmStatusImageStrip; }
            set
            {
                if (m_wmStatusImageStrip != null)
                {
                    m_wmStatusImageStrip.Dispose();
                    m_wmStatusImageStrip = null;
                }

                // Stored before slicing, so a failure below leaves the new strip assigned while
                // image fields not yet reached keep their earlier values.
                m_wmStatusImageStrip = value;
                List<System.Windows.Media.ImageSource> iconList = new List<System.Windows.Media.ImageSource>();
                try
                {
                    // Create image list
                    System.Windows.Forms.ImageList iconStrip = new System.Windows.Forms.ImageList();
                    iconStrip.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
                    iconStrip.TransparentColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
                    // Frame width is the strip width divided by 15 with integer division; for
                    // example, a 240 by 16 strip gives 16 by 16 frames. AddStrip throws unless the
                    // strip width is an exact multiple of that frame width and the heights match,
                    // and ImageList sizes are limited to 256 pixels per side.
                    iconStrip.ImageSize = new System.Drawing.Size(m_wmStatusImageStrip.Width / MAIN_ICONS_IMAGE_STRIP_COUNT, m_wmStatusImageStrip.Height);
                    iconStrip.Images.AddStrip(m_wmStatusImageStrip);
                    // The as-cast gives null for an Image that is not a Bitmap; the later Clone
                    // then throws and is reported through the catch below.
                    System.Drawing.Bitmap bitmapToSplit = m_wmStatusImageStrip as System.Drawing.Bitmap;

                    int i = 0;
                    foreach (System.Drawing.Image icon in iconStrip.Images)
                    {
                        // Frame i starts at x = i times the frame width; with 16-pixel frames,
                        // frame 3 covers x 48 to 63 over the full strip height.
                        var rectangle1 = new System.Drawing.Rectangle(i * (m_wmStatusImageStrip.Width / MAIN_ICONS_IMAGE_STRIP_COUNT), 0, m_wmStatusImageStrip.Width / MAIN_ICONS_IMAGE_STRIP_COUNT, m_wmStatusImageStrip.Height);
                        i++;

                        var newBitmap = bitmapToSplit.Clone(rectangle1, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                        System.Windows.Media.ImageSource newIcon = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                            newBitmap.GetHbitmap(),
                            IntPtr.Zero,
                            System.Windows.Int32Rect.Empty,
                            System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());

                        iconList.Add(newIcon);

                    }
                    // Load images from newly created strip
                    imageInit = iconList[0]; OnPropertyChanged("ImageInit");
                    // Frames do not map one to one onto states: ModuleNotFound and
                    // ModuleNotResponding share frame 1, WDisabled and NoRadio share frame 4, and
                    // NoProfile takes frame 3. Reordering the strip therefore changes several
                    // images at once, and each assignment is followed by its own notification.
                    imageModuleNotFound = iconList[1]; OnPropertyChanged("ImageModuleNotFound");
                    imageModuleNotResponding = iconList[1]; OnPropertyChanged("ImageModuleNotResponding");
                    imageWarning = iconList[2]; OnPropertyChanged("ImageWarning");
                    imageWDisabled = iconList[4]; OnPropertyChanged("ImageWDisabled");
                    imageNoRadio = iconList[4]; OnPropertyChanged("ImageNoRadio");
                    imageNoService = iconList[5]; OnPropertyChanged("ImageNoService");
                    imageNoProfile = iconList[3]; OnPropertyChanged("ImageNoProfile");
                    imageSimError = iconList[6]; OnPropertyChanged("ImageSimError");
                    imageNoSim = iconList[7]; OnPropertyChanged("ImageNoSim");
                    imageSimBlocked = iconList[8]; OnPropertyChanged("ImageSimBlocked");
                    imageSimLock = iconList[9]; OnPropertyChanged("ImageSimLock");
                    imageSimOk = iconList[10]; OnPropertyChanged("ImageSimOk");
                    imageDisconnected = iconList[11]; OnPropertyChanged("ImageDisconnected");
                    imageConnected = iconList[12]; OnPropertyChanged("ImageConnected");
                    imageSimFound = iconList[13]; OnPropertyChanged("ImageSimFound");
                    imageNetworkLock = iconList[14]; OnPropertyChanged("ImageNetworkLock");
                }
                catch (Exception e)
                {
                    // Any failure surfaces as an ApplicationException naming the strip, carrying
                    // the caught exception's inner exception as its cause.
                    throw new ApplicationException(string.Format("Failed to create MainIcons from resource: {0}", m_wmStatusImageStrip), e.InnerException);
                }
            }
        }

        /// <summary>
        /// Uses the same replacement pattern as the status strip. It cuts 9 frames and takes each
        /// one straight from the ImageList, wrapping it as an Icon built from an HICON handle.
        /// </summary>
        public System.Drawing.Image WMTrayImageStrip
        {
            get { return m_wmTrayImageStrip; }
            set
            {
                if (m_wmTrayImageStrip != null)
                {
                    m_wmTrayImageStrip.Dispose();
                    m_wmTrayImageStrip = null;
                }

                m_wmTrayImageStrip = value;
                List<System.Drawing.Icon> iconList = new List<System.Drawing.Icon>();
                try
                {
                    // Frame count for the tray strip; the mapping below reads frames 1 to 8, so
                    // the strip must yield at least that many.
                    const int NoTrayIcons = 9;
                    // Create image list
                    System.Windows.Forms.ImageList iconStrip = new System.Windows.Forms.ImageList();
                    iconStrip.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
                    iconStrip.TransparentColor = System.Drawing.Color.Transparent;
                    iconStrip.ImageSize = new System.Drawing.Size(m_wmTrayImageStrip.Width / NoTrayIcons, m_wmTrayImageStrip.Height);
                    iconStrip.Images.AddStrip(m_wmTrayImageStrip);

                    // Convert image list to icon-list
                    foreach (System.Drawing.Image icon in iconStrip.Images)
                    {
                        // Each ImageList frame is cast to Bitmap and converted with GetHicon;
                        // Icon.FromHandle wraps that handle.
                        iconList.Add(System.Drawing.Icon.FromHandle(((System.Drawing.Bitmap)icon).GetHicon()));
                    }
                    // Load icons from newly created icon-list
                    iconInit = iconList[4]; OnPropertyChanged("IconInit");
                    // Several states share frames: Init and Ok use frame 4, ModuleNotFound and
                    // ModuleNotResponding use frame 1, and WDisabled, NoRadio, NoService and
                    // NoProfile all use frame 3.
                    iconModuleNotFound = iconList[1]; OnPropertyChanged("IconModuleNotFound");
                    iconModuleNotResponding = iconList[1]; OnPropertyChanged("IconModuleNotResponding");
                    iconWarning = iconList[2]; OnPropertyChanged("IconWarning");
                    iconWDisabled = iconList[3]; OnPropertyChanged("IconWDisabled");
                    iconNoRadio = iconList[3]; OnPropertyChanged("IconNoRadio");
                    iconNoService = iconList[3]; OnPropertyChanged("IconNoService");
                    iconNoProfile = iconList[3]; OnPropertyChanged("IconNoProfile");
                    iconSim = iconList[5]; OnPropertyChanged("IconSim");
                    iconSimLock = iconList[6]; OnPropertyChanged("IconSimLock");
                    iconOk = iconList[4]; OnPropertyChanged("IconOk");
                    iconDisconnected = iconList[7]; OnPropertyChanged("IconDisconnected");
                    iconConnected = iconList[8]; OnPropertyChanged("IconConnected");
                }
                catch (Exception e)
                {
                    // Failures are wrapped the same way as for the status strip.
                    throw new ApplicationException(string.Format("Failed to create TrayIcons from resource: {0}", m_wmTrayImageStrip), e.InnerException);
                }
            }
        }
        #endregion Images

        #region Settings

        public bool WMIsHpCaslEnabled { get; set; }
        #endregion

        #endregion
    }
}
