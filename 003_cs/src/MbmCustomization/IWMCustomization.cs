/*
 * Extends ICustomization with the Wireless Manager settings: settable flags, titles, texts and a
 * timeout, plus get-only WPF images and System.Drawing icons for the modem, radio, service,
 * profile, SIM and connection states.
 */
namespace Calvalin.Mbm.Customization
{
    /// <summary>
    /// The Wireless Manager customization (see WMCustomization), with the customization values common to all applications.
    /// </summary>
    public interface IWMCustomization : ICustomization
    {
        string WMApplicationTitle { get; set; }

        string AboutSupportText { get; set; }

        bool WMFunctionShowRadioSetting { get; set; }

        bool WMDisplayHSPAnot3G { get; set; }

        bool WMCloseConnectionWhenExitWM { get; set; }

        bool ShowOperatorLogoInRoaming { get; set; }

        bool WMIsAllowedToAutoConnectOnWin7 { get; set; }

        bool ActivationNotificationSupported { get; set; }

        bool ActivationReminderSupported { get; set; }

        int SMSNotificationTimeout { get; set; }

        bool WMShowSimToolkitSettings { get; set; }

        bool MaaaIXNOTIASimActivation { get; set; }

        bool WMDisplay3GWithUMTS { get; set; }

        /// <summary>
        /// WMSearchingService is the only image here with a setter; the state images below have
        /// only getters in this interface.
        /// </summary>
        System.Windows.Media.ImageSource WMSearchingService { get; set; }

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

        System.Windows.Media.ImageSource ImageSimFound { get; }

        System.Windows.Media.ImageSource ImageNetworkLock { get; }

        /// <summary>
        /// Unlike the ImageSource members above, the Icon members are System.Drawing icons, so they
        /// are not WPF image sources.
        /// </summary>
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

        System.Drawing.Icon IconDisonnected { get; }

        System.Drawing.Icon IconConnected { get; }

        bool WMIsHpCaslEnabled { get; set; }
    }
}
