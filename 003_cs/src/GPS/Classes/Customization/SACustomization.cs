using System;
#if WPF_PRESENTATION
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows;
#endif

namespace Calvalin.Mbm.Customization
{
    public class SACustomization : CustomizationBase
    {
        private static SACustomization m_instance;
        /// <summary>
        /// This method is used to initialize/reinitialize the singleton object
        /// </summary>
        private static void initialize()
        {
        }
        /// <summary>
        /// Protected constructor to avoid the instances creation outside this class
        /// </summary>
        protected SACustomization()
        {
            
        }
        /// <summary>
        /// Method returns the singleton instance of this class
        /// </summary>
        /// <returns>returns the SACustomization singleton instance</returns>
        internal static SACustomization Instance()
        {
            if(m_instance == null)
            {
                m_instance = new SACustomization();
                initialize();
            }
            return m_instance;
        }
        #region Properties
        public string SAApplicationTitle { get; set; }
#if WPF_PRESENTATION
        public ImageSource SAApplicationIcon { get; set; }
        public Brush SAButtonTextColor { get; set; }
        public Int32 SAButtonTextFontSize { get; set; }
        public FontWeight SAButtonTextFontWeight { get; set; }
        public Brush SAButtonColor { get; set; }
        public Brush SAButtonPressedColor { get; set; }
        public Brush SAButtonMouseOverColor { get; set; }
        public Brush SAButtonDisabledColor { get; set; }
        public Brush SAButtonStrokeColor { get; set; }
        public Brush SAButtonDisabledStrokeColor { get; set; }
        public Style SAButtonStyle { get; set; }
        public Grid SAMainWindowContent { get; set; }
#endif
        #endregion
    }
}
