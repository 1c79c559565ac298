namespace Calvalin.Mbm.Customization
{
    /// <summary>
    /// The Wireless Manager customization (see WMCustomization), with the customization values common to all applications.
    /// </summary>
    public interface IWMCustomization : ICustomization
    {
        System.Windows.Media.ImageSource OperatorLogo { get; set; }

        string WMApplicationTitle { get; set; }

        string AboutCopyrightText { get; set; }

        string AboutSupportText { get; set; }

        bool WMLoadDarkIcons { get; set; }

        bool WMFunctionPossibleToChooseRAT { get; set; }

        bool WMFunctionShowRadioSetting { get; set; }

        bool WMFunctionShowRadioConnectionSetting { get; set; }

        bool WMFuntionShowAutoConnectionSetting { get; set; }

        bool WMDisplayHSPAnot3G { get; set; }

        bool WMCloseConnectionWhenExitWM { get; set; }

        bool WMShowFrequencyBandSelection { get; set; }

        bool ShowOperatorLogoInRoaming { get; set; }

        bool WMIsAllowedToAutoConnectOnWin7 { get; set; }

        bool ActivationNotificationSupported { get; set; }

        bool ActivationReminderSupported { get; set; }

        int SMSNotificationTimeout { get; set; }

        bool WMShowSimToolkitSettings { get; set; }

        bool MaaaIXNOTIASimActivation { get; set; }

        bool ImportedProfilesActive { get; set; }

        bool RemoveStartMenuPath { get; set; }

        bool IsGPSAviable { get; }

        bool WMDisplay3GWithUMTS { get; set; }

        System.Windows.Media.Brush WMStatusWindowBgColor { get; set; }

        System.Windows.Media.Brush WMStatusBarConnectedColor { get; set; }

        System.Windows.Media.Brush WMStatusBarDisconnectedColor { get; set; }

        System.Windows.Media.Brush WMStatusBarStrokeColor { get; set; }

        System.Windows.Media.Brush WMMainPanelStrokeColor { get; set; }

        int WMMainPanelStrokeThickness { get; set; }

        System.Windows.Media.Brush WMTextboxFieldColor { get; set; }

        int WMTextboxFieldFontSize { get; set; }

        System.Windows.FontWeight WMTextboxFieldFontWeight { get; set; }

        System.Windows.Media.Brush WMTextLinksColor { get; set; }

        int WMTextLinksFontSize { get; set; }

        System.Windows.FontWeight WMTextLinksFontWeight { get; set; }

        System.Windows.Media.Brush WMTextOperatorColor { get; set; }

        int WMTextOperatorFontSize { get; set; }

        System.Windows.FontWeight WMTextOperatorFontWeight { get; set; }

        System.Windows.Media.Brush WMTextServiceTypeColor { get; set; }

        int WMTextServiceTypeFontSize { get; set; }

        System.Windows.FontWeight WMTextServiceTypeFontWeight { get; set; }

        System.Windows.Media.Brush StatusWindowTitleFontColor { get; set; }

        int StatusWindowTitleFontSize { get; set; }

        System.Windows.FontWeight StatusWindowTitleFontWeight { get; set; }

        System.Windows.Media.Brush StatusWindowHeaderFontColor { get; set; }

        int StatusWindowHeaderFontSize { get; set; }

        System.Windows.FontWeight StatusWindowHeaderFontWeight { get; set; }

        System.Windows.Media.Brush StatusWindowContentFontColor { get; set; }

        int StatusWindowContentFontSize { get; set; }

        System.Windows.FontWeight StatusWindowContentFontWeight { get; set; }

        System.Windows.Media.Brush WMMainTabColor { get; set; }

        int WMMainTabFontSize { get; set; }

        System.Windows.FontWeight WMMainTabFontWeight { get; set; }

        System.Windows.Media.Brush WMInnerTabColor { get; set; }

        int WMInnerTabFontSize { get; set; }

        System.Windows.FontWeight WMInnerTabFontWeight { get; set; }

        System.Windows.Media.ImageSource WMApplicationIcon { get; set; }

        System.Windows.Media.ImageSource WMMainIcon { get; set; }

        System.Windows.Media.ImageSource WMMobileBroadbandBlack { get; set; }

        System.Windows.Media.ImageSource WMMobileBroadbandWhite { get; set; }

        System.Windows.Media.ImageSource WMSmsLinkIcon { get; set; }

        System.Windows.Media.ImageSource WMGpsLinkIcon { get; set; }

        System.Windows.Media.ImageSource WMUploadIcon { get; set; }

        System.Windows.Media.ImageSource WMDownloadIcon { get; set; }

        System.Windows.Media.ImageSource WMDurationIcon { get; set; }

        System.Windows.Media.ImageSource WMRoaming { get; set; }

        System.Windows.Media.ImageSource WMSearchingService { get; set; }

        System.Windows.Media.ImageSource SMSNotificationArrow { get; set; }

        System.Windows.Media.ImageSource ImageInit { get; }

        System.Windows.Media.ImageSource ImageModuleNotFound { get; }

        System.Windows.Media.ImageSource ImageModuleNotResponding { get; }

        System.Windows.Media.ImageSource ImageWarning { get; }

        System.Windows.Media.ImageSource ImageWDisabled { get; }

        System.Windows.Media.ImageSource ImageNoRadio { get; }

        System.Windows.Media.ImageSource ImageNoService { get; }

        System.Windows.Media.ImageSource ImageNoProfile { get; }

        System.Windows.Media.ImageSource ImageSimError { get; }

        System.Windows.Media.ImageSource ImageNoSim { get; }

        System.Windows.Media.ImageSource ImageSimBlocked { get; }

        System.Windows.Media.ImageSource ImageSimLock { get; }

        System.Windows.Media.ImageSource ImageSimOk { get; }

        System.Windows.Media.ImageSource ImageDisconnected { get; }

        System.Windows.Media.ImageSource ImageConnected { get; }

        System.Windows.Media.ImageSource ImageSimFound { get; }

        System.Windows.Media.ImageSource ImageNetworkLock { get; }

        System.Drawing.Icon IconInit { get; }

        System.Drawing.Icon IconModuleNotFound { get; }

        System.Drawing.Icon IconModuleNotResponding { get; }

        System.Drawing.Icon IconWarning { get; }

        System.Drawing.Icon IconWDisabled { get; }

        System.Drawing.Icon IconNoRadio { get; }

        System.Drawing.Icon IconNoService { get; }

        System.Drawing.Icon IconNoProfile { get; }

        System.Drawing.Icon IconSim { get; }

        System.Drawing.Icon IconSimLock { get; }

        System.Drawing.Icon IconOk { get; }

        System.Drawing.Icon IconDisonnected { get; }

        System.Drawing.Icon IconConnected { get; }

        System.Drawing.Image WMStatusImageStrip { get; set; }

        System.Drawing.Image WMTrayImageStrip { get; set; }

        bool WMIsHpCaslEnabled { get; set; }
    }
}
