/*
 * Declares the settings a customization object must expose. These are WPF brushes, image sources,
 * font weights and integer sizes for the SMS views, the main and other windows, tabs, message
 * boxes and buttons, plus boolean switches for popups, links and single-application mode. Every
 * property except five image getters is read-write, so the object holding this state can be
 * changed after creation. The interface pairs a PropertyChanged event with two methods for raising
 * it, one per property name and one with no argument. UpdateOperatorCustomization takes a
 * mccAndMnc string and an untyped object, and GetOperator returns a string.
 */
using System.ComponentModel;
using System.Windows.Media;
using Calvalin.Mbm.Framework;
using System.Windows;

namespace Calvalin.Mbm.Customization
{
    public interface ICustomization
    {
        #region Common

        bool GPSShowNoFixTimerPopUp { get; set; }

        /// <summary>
        /// The event uses the PropertyChangedEventHandler signature, but the interface does not
        /// extend INotifyPropertyChanged. Code that holds only this interface type must subscribe
        /// to this event directly.
        /// </summary>
        event PropertyChangedEventHandler PropertyChanged;

        /* For "-popup" popup never displayed the NetworkTab*/
        /* For "-spinner" spinner never displayed in case No Network, so NetworkTab is not displayed */
        bool NeverDisplayNoNetwork { get; set; }

        /* Should the core support running in single application mode? */
        bool RunInSingleAppMode { get; set; }

        // Raise notification of property change
        void RaisePropertyChanged(string propertyName);
        /// <summary>
        /// Unlike RaisePropertyChanged, it takes no property name, so the interface carries no list
        /// of which properties it covers.
        /// </summary>
        void RaisePropertyChangedAll();

        // Method to update customization object, environment dependent
        void UpdateOperatorCustomization(string mccAndMnc, object cust);
        /// <summary>
        /// Returns a plain string; the interface does not tie it to the mccAndMnc value passed to
        /// UpdateOperatorCustomization.
        /// </summary>
        string GetOperator();

        #endregion

        #region Windows Mobile Start Mode

        bool WMShowHelpLink { get; set; }
        bool WMShowGpsLink { get; set; }
        bool WMShowRoamingAgreed { get; set; }
        #endregion

        #region SMS
        // General SMS
        Brush SMSInfoMessageBG { get; set; }
        /// <summary>
        /// Brush and ImageSource members are reference types and may hold null. The bool, int and
        /// FontWeight members are value types, FontWeight being a struct, so they always carry a
        /// value.
        /// </summary>
        Brush SMSMessageHeaderColor { get; set; }
        Brush SMSMessageContentBG { get; set; }
        Brush SMSMessageContentColor { get; set; }

        // Optimized SMS
        Brush SMSToolButtonStrokeColor { get; set; }
        Brush SMSToolButtonMouseOverColor { get; set; }
        Brush SMSToolButtonPressedColor { get; set; }
        ImageSource SMSCloseIcon { get; set; }
        ImageSource SMSApplicationIcon { get; set; }
        ImageSource SMSNewSmsAnimation { get; set; }

        // Additionals
        bool SMSShowSmsDataPath { get; set; }

        // Settings
        int SMSMessageContentFontSize { get; set; }
        /// <summary>
        /// WPF font sizes are doubles. An int from these properties converts implicitly when
        /// assigned, so only whole sizes can be expressed through this interface.
        /// </summary>
        int SMSMessageHeaderFontSize { get; set; }
        FontWeight SMSMessageHeaderFontWeight { get; set; }
        FontWeight SMSMessageContentFontWeight { get; set; }
        string SMSApplicationTitle { get; set; }

        #endregion

        #region Generic
        // BackGrounds
        bool UseImageAsMainBackground { get; set; }
        ImageSource GenericMainBgImage { get; set; }
        Brush GenericMainWindowBgColor { get; set; }
        Brush GenericMessageBoxBGColor { get; set; }
        Brush GenericOtherWindowsBgColor { get; set; }
        Brush GenericMainTabPassiveBgColor { get; set; }
        Brush GenericMainTabActiveBgColor { get; set; }
        Brush GenericMainTabMouseOverBgColor { get; set; }
        Brush GenericMainTabBorderColor { get; set; }
        Brush GenericInnerTabPassiveBgColor { get; set; }
        Brush GenericInnerTabActiveBgColor { get; set; }
        Brush GenericInnerTabMouseOverBgColor { get; set; }
        Brush GenericGroupBoxBorderColor { get; set; }
        Brush GenericDisabledColor { get; set; }

        // Fonts
        Brush GenericAppTitleFontColor { get; set; }
        int GenericAppTitleFontSize { get; set; }
        FontWeight GenericAppTitleFontWeight { get; set; }
        Brush GenericInitializingFontColor { get; set; }
        int GenericInitializingFontSize { get; set; }
        FontWeight GenericInitializingFontWeight { get; set; }
        Brush GenericContentFontColor { get; set; }
        int GenericContentFontSize { get; set; }
        FontWeight GenericContentFontWeight { get; set; }
        Brush GenericHeaderFontColor { get; set; }
        int GenericHeaderFontSize { get; set; }
        FontWeight GenericHeaderFontWeight { get; set; }
        Brush GenericMainTabFontColor { get; set; }
        int GenericMainTabFontSize { get; set; }
        FontWeight GenericMainTabFontWeight { get; set; }
        Brush GenericInnerTabFontColor { get; set; }
        int GenericInnerTabFontSize { get; set; }
        FontWeight GenericInnerTabFontWeight { get; set; }
        Brush GenericInnerTabLinkFontColor { get; set; }
        int GenericInnerTabLinkFontSize { get; set; }
        FontWeight GenericInnerTabLinkFontWeight { get; set; }
        Brush GenericMessageBoxContentFontColor { get; set; }
        int GenericMessageBoxContentFontSize { get; set; }
        FontWeight GenericMessageBoxContentFontWeight { get; set; }
        Brush GenericHelpLinkFontColor { get; set; }
        int GenericHelpLinkFontSize { get; set; }
        FontWeight GenericHelpLinkFontWeight { get; set; }

        // Images
        ImageSource InitImage { get; set; }
        ImageSource MessageBoxExclamationImage { get; set; }
        ImageSource MessageBoxForbiddenImage { get; set; }
        ImageSource MessageBoxInfoImage { get; set; }
        ImageSource MessageBoxQuestionImage { get; set; }
        ImageSource MessageBoxWarningImage { get; set; }
        ImageSource MessageBoxErrorImage { get; set; }
        ImageSource MessageBoxStopImage { get; set; }
        ImageSource WMHelpIcon { get; set; }  // the question-mark in the W-tab
        ImageSource HelpIcon { get; set; } //Help icon used in all modes
        ImageSource ActivationReminderTorritixLogo { get; set; }
        ImageSource ActivationReminderIXNOTIALogo { get; set; }
        ImageSource ActivationReminderGalrotroLogo { get; set; }
        /// <summary>
        /// Typed as a System.Drawing.Image rather than a WPF ImageSource, so it cannot be bound
        /// directly where an ImageSource is expected.
        /// </summary>
        System.Drawing.Image WaitingDotsImageStrip { get; set; }
        /// <summary>
        /// This property and the three that follow have only getters, so callers can read them
        /// through the interface but cannot assign them, unlike WaitingDotsImageStrip above.
        /// </summary>
        ImageSource ImageWaitingDots1 { get; }
        ImageSource ImageWaitingDots2 { get; }
        ImageSource ImageWaitingDots3 { get; }
        ImageSource ImageWaitingDots4 { get; }
        /// <summary>
        /// Like WaitingDotsImageStrip, it is a settable System.Drawing.Image, while
        /// ImageAnimationCircleSeries below is a read-only ImageSource.
        /// </summary>
        System.Drawing.Image AnimationCircleImageStrip { get; set; }
        ImageSource ImageAnimationCircleSeries { get; } 
        // Buttons
        Brush GenericNeutralButtonColor { get; set; }
        Brush GenericDisabledButtonColor { get; set; }
        Brush GenericDisabledButtonStrokeColor { get; set; }
        Brush GenericMouseOverButtonColor { get; set; }
        Brush GenericPressedButtonColor { get; set; }
        Brush GenericButtonStrokeColor { get; set; }
        Brush GenericButtonFontColor { get; set; }
        int GenericButtonFontSize { get; set; }
        FontWeight GenericButtonFontWeight { get; set; }

        #endregion
    }
}
