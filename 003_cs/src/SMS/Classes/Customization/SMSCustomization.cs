using System;
#if WPF_PRESENTATION
using System.Windows;
using System.Windows.Media;
using Calvalin.Mbm;
using Calvalin.Mbm.Controls;
#endif

namespace Calvalin.Mbm.Customization
{
    public class SMSCustomization : CustomizationBase
    {
        private static SMSCustomization m_instance;        
        #region Methods
        /// <summary>
        /// This method is used to initialize/reinitialize the singleton object
        /// </summary>
        private static void initialize()
        {
            m_instance.UpdateCustomization(MbmFramework.Data.ModemData.GetLastMccAndMnc(), m_instance);            
        }
        /// <summary>
        /// Protected constructor to avoid the instances creation outside this class
        /// </summary>
        protected SMSCustomization()
        {
            
        }
        /// <summary>
        /// This method is used to update messaging customizaton
        /// </summary>
        public void UpdateMessagingCustomization()
        {
            m_instance.UpdateCustomization(MbmFramework.Data.ModemData.GetLastMccAndMnc(), m_instance);
        }
        /// <summary>
        /// Method returns the singleton instance of this class
        /// </summary>
        /// <returns>returns the SMSCustomization singleton instance</returns>
        internal static SMSCustomization Instance()
        {
            if(m_instance == null)
            {
                m_instance = new SMSCustomization();
                initialize();
            }
            return m_instance;
        }
        #endregion
        #region MBMProperties

        public bool SMSShowNewSmsSoundPath
        {
            get;
            set;
        }

        public bool SMSShowEmailLinkInPhoneBook
        {
            get;
            set;
        }

        public bool ShowGroupsInContact
        {
            get;
            set;
        }

        public bool SMSHideSaveToSim
        {
            get;
            set;
        }
        
        public string SmsLongSmsSupportOperator
        { get; set; }

        public int SmsLongSmsSupportMaxConcatenated
        { get; set; }

        public int SmsDefaultConcatNumber
        { get; set; }

#if WPF_PRESENTATION
        public Brush SMSExpanderStroke { get; set; }
        public Brush SMSExpanderMouseOverStroke { get; set; }
        public Brush SMSMessageHeaderBG { get; set; }
        public Brush SMSVCCExpanderHeaderBG { get; set; }
        public Brush SMSVCCExpanderContentBG { get; set; }
        public Brush SMSCompressedPhonebookBG { get; set; }
        public Brush SMSContactHeaderBG { get; set; }
        public Brush SMSGroupHeaderBG { get; set; }
        public Brush SMSContactContentBG { get; set; }
        public Brush SMSGroupContentBG { get; set; }
        public Brush SMSSelectionBorder { get; set; }        
        
        public Brush SMSInitializingColor { get; set; }
        public Int32 SMSInitializingFontSize { get; set; }
        public FontWeight SMSInitializingFontWeight { get; set; }

        public Brush SMSTextboxFieldColor { get; set; }
        public Int32 SMSTextboxFieldFontSize { get; set; }
        public FontWeight SMSTextboxFieldFontWeight { get; set; }

        public Brush SMSLengthColor { get; set; }
        public Int32 SMSLengthFontSize { get; set; }
        public FontWeight SMSLengthFontWeight { get; set; }

        public Brush SMSGroupHeaderColor { get; set; }
        public Int32 SMSGroupHeaderFontSize { get; set; }
        public FontWeight SMSGroupHeaderFontWeight { get; set; }

        public Brush SMSGroupContentColor { get; set; }
        public Int32 SMSGroupContentFontSize { get; set; }
        public FontWeight SMSGroupContentFontWeight { get; set; }

        public Brush SMSSmallPhonebookContentColor { get; set; }
        public Int32 SMSSmallPhonebookContentFontSize { get; set; }
        public FontWeight SMSSmallPhonebookContentFontWeight { get; set; }

        public Brush SMSContactHeaderColor { get; set; }
        public Int32 SMSContactHeaderFontSize { get; set; }
        public FontWeight SMSContactHeaderFontWeight { get; set; }

        public Brush SMSContactContentColor { get; set; }
        public Int32 SMSContactContentFontSize { get; set; }
        public FontWeight SMSContactContentFontWeight { get; set; }

        public ImageSource SMSMainIcon { get; set; }
        public ImageSource SMSInboxIcon { get; set; }
        public ImageSource SMSDraftIcon { get; set; }
        public ImageSource SMSOutboxIcon { get; set; }
        public ImageSource SMSSentIcon { get; set; }
        public ImageSource SMSNewSms { get; set; }

        public ImageSource SMSMobileIcon { get; set; }
        public ImageSource SMSOfficeIcon { get; set; }
        public ImageSource SMSHomeIcon { get; set; }
        public ImageSource SMSOtherIcon { get; set; }
        public ImageSource SMSEmailIcon { get; set; }
        public ImageSource SMSSavedOnSimIcon { get; set; }
        public ImageSource SMSNotSavedOnSimIcon { get; set; }

        public ImageSource SMSDeleteIcon { get; set; }
        public ImageSource SMSSaveIcon { get; set; }
        public ImageSource SMSSendIcon { get; set; }
        public ImageSource SMSForwardIcon { get; set; }
        public ImageSource SMSResendIcon { get; set; }
        public ImageSource SMSRestoreIcon { get; set; }
        public ImageSource SMSReplyIcon { get; set; }
        
        public ImageSource SMSSearchIcon { get; set; }
        public ImageSource SMSClearIcon { get; set; }

        public ImageSource SMSImportExportIcon { get; set; }
        public ImageSource SMSEditIcon { get; set; }

        public ImageSource SMSContactsIcon { get; set; }
        public ImageSource SMSContactsAddIcon { get; set; }
        public ImageSource SMSGroupsIcon { get; set; }
        public ImageSource SMSGroupsAddIcon { get; set; }
        
        public ImageSource SMSRadioOffIcon { get; set; }
        public ImageSource SMSRadioOnIcon { get; set; }
        public ImageSource SMSNoSIMAvailable { get; set; }
        public ImageSource SMSLockedSIM { get; set; }
        public ImageSource SMSUpdating { get; set; }
#endif
        #endregion
    }
}
