using System;
#if WPF_PRESENTATION
using System.Windows;
using System.Windows.Media;
#endif

namespace Calvalin.Mbm.Customization
{
    public class GPSCustomization : CustomizationBase
    {
        private static GPSCustomization m_instance;
        /// <summary>
        /// This method is used to initialize/reinitialize the singleton object
        /// </summary>
        private static void initialize()
        {
            m_instance.UpdateCustomization(MbmFramework.Data.ModemData.GetLastMccAndMnc(), m_instance);
            MbmFramework.Debug.Log(Mbm.Debug.Severity.VERBOSE, "Inititializing GPS Customization...");
        }
        /// <summary>
        /// Protected constructor to avoid the instances creation outside this class
        /// </summary>
        protected GPSCustomization()
        {
           
        }
        /// <summary>
        /// Method returns the singleton instance of this class
        /// </summary>
        /// <returns>returns the GPSCustomization instance</returns>
        internal static GPSCustomization Instance()
        {
            if(m_instance == null)
            {
                m_instance = new GPSCustomization();
                initialize();
            }
            return m_instance;
        }
#region Properties

        public string GPSApplicationTitle { get; set; }
#if WPF_PRESENTATION
        public Brush GPSNotificationBoxBG { get; set; }
        public Brush GPSLogColor { get; set; }
        public Int32 GPSLogFontSize { get; set; }
        public FontWeight GPSLogFontWeight { get; set; }
        public ImageSource GPSConnectedImage { get; set; }
        public ImageSource GPSDisconnectedImage { get; set; }
        public ImageSource GPSMainIcon { get; set; }
        public ImageSource GPSApplicationIcon { get; set; }
        public ImageSource GPSLogoBlack { get; set; }
        public ImageSource GPSLogoWhite { get; set; }
        public ImageSource GPSAnimGlobe { get; set; }
        public ImageSource GPSAnimSatellite { get; set; }
        public ImageSource GPSLicenseImage { get; set; }
        public ImageSource GPSLicenseAgreementCheck { get; set; }
#endif
#endregion
    }
}
