/*
 * Holds the selected tab indexes of the modem UI's settings, main and usage views and turns UI
 * command strings into model events. Each tab setter stores the new index and raises a change
 * notification only when the value actually changes; switching the settings view to the Network or
 * SIM tab also clears that component's error text. Every recognised command is fired again as a
 * model event with the same string, and unknown commands are ignored. The help-chapter lookup in
 * SystemComponent reads SelectedGUITab and SelectedSettingsTab through IModemUserStateComponent.
 */
using System;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Modem;
using Calvalin.Mbm.Presentation;

namespace Calvalin.Mbm.ModelComponent
{
    internal class ModemUserStateComponent: ModelComponentBase, IModemUserStateComponent
    {   
        #region Properties

        /// <summary>
        /// Network and SIM components are fetched from the factory on each access; they are used
        /// only to clear their error texts.
        /// </summary>
        private INetworkSelection Network
        {
            get { return ModelComponentFactory.GetInstance<INetworkSelection>(); }
        }

        private ISimComponent SIM
        {
            get { return ModelComponentFactory.GetInstance<ISimComponent>(); }
        }

        /// <summary>
        /// Starts at 0. The values are compared with the SettingTabs enum cast to int.
        /// </summary>
        private int m_selectedSettingsTab = 0;
        public int SelectedSettingsTab 
        { 
            get { return m_selectedSettingsTab; } 
            set 
            {
                if (m_selectedSettingsTab != value)
                {
                    m_selectedSettingsTab = value;
                    // Only the tab being entered has its error text cleared, so an earlier error
                    // is not shown again on arrival; other tabs clear nothing.
                    if (m_selectedSettingsTab == (int)SettingTabs.Network)
                    {
                        Network.ErrorMessage = String.Empty;
                    }
					else if(m_selectedSettingsTab == (int)SettingTabs.Sim)
					{
						SIM.ErrorText = String.Empty;
					}
                    // Raised after the error text is cleared, and skipped entirely when the same
                    // index is set again.
                    base.FirePropertyChanged("SelectedSettingsTab");
                }
            }            
        }

        private int m_selectedGUITab;
        /// <summary>
        /// Main window tab index; the help lookup compares it with WMGuiTabs values to pick a
        /// chapter.
        /// </summary>
        public int SelectedGUITab
        {
            get { return m_selectedGUITab; }
            set
            {
                if (m_selectedGUITab != value)
                {
                    m_selectedGUITab = value;
                    base.FirePropertyChanged("SelectedGUITab");
                }
            }
        }

        private int m_selectedUsageTab;
        /// <summary>
        /// Same change-only notification pattern as the other tab indexes.
        /// </summary>
        public int SelectedUsageTab
        {
            get { return m_selectedUsageTab; }
            set
            {
                if (m_selectedUsageTab != value)
                {
                    m_selectedUsageTab = value;
                    base.FirePropertyChanged("SelectedUsageTab");
                }
            }
        }      
        #endregion

        #region Singleton init

        private static ModemUserStateComponent mInstance;

        /// <summary>
        /// Lazy singleton, created on first access.
        /// </summary>
        public static ModemUserStateComponent Instance
        {
            get
            {
                if (mInstance == null)
                    mInstance = new ModemUserStateComponent();
                return mInstance;
            }
        }

        private ModemUserStateComponent()
        {
        }

        #endregion Singleton init

        #region Public methods
        public override void InitializeComponent()
        {
        }

        public override void Dispose()
        {      
        }
        #endregion Public methods

        #region Command handling

        /// <summary>
        /// Each case calls a private method that fires a model event named exactly like the
        /// command; messages not listed are ignored.
        /// </summary>
        protected override void HandleCommandExecute(string message)
        {
            switch (message)
            {
                case "OpenMoreHistory":
                    CommandOpenMoreHistory();
                    break;

                case "OpenAbout":
                    CommandOpenAbout();
                    break;

                case "OpenAboutFromActivationReminder":
                    CommandOpenAboutFromActivationReminder();
                    break;

                case "Exit":
                    CommandExit();
                    break;

                case "OpenAdvanceSettings":
                    CommandOpenAdvanceSettings();
                    break;

                case "CloseAboutDialogWindow":
                    CommandCloseAboutDialogWindow();
                    break;

                case "CopyAboutWindowToClipboard":
                    CommandCopyAboutWindowToClipboard();
                    break;

                case "CloseDialogWindow":
                    CommandCloseDialogWindow();
                    break;

                case "CloseActivationReminderWindow":
                    CommandCloseActivationReminderWindow();
                    break;

                case "OpenFrequencyBandWindow":
                    CommandOpenCloseFrequencyBandWindow();
                    break;

                case "CloseFrequencyBandWindow":
                    CommandCloseCloseFrequencyBandWindow();
                    break;
            }
        }

        /// <summary>
        /// Fires only OpenFrequencyBandWindow; the close event comes from
        /// CommandCloseCloseFrequencyBandWindow.
        /// </summary>
        private void CommandOpenCloseFrequencyBandWindow()
        {
            base.FireModelEvent("OpenFrequencyBandWindow");
        }

        private void CommandCloseCloseFrequencyBandWindow()
        {
            base.FireModelEvent("CloseFrequencyBandWindow");
        }

        private void CommandCloseActivationReminderWindow()
        {
            base.FireModelEvent("CloseActivationReminderWindow");
        }

        private void CommandCloseDialogWindow()
        {
            base.FireModelEvent("CloseDialogWindow");
        }

        private void CommandCloseAboutDialogWindow()
        {
            base.FireModelEvent("CloseAboutDialogWindow");
        }

        private void CommandCopyAboutWindowToClipboard()
        {
            base.FireModelEvent("CopyAboutWindowToClipboard");
        }

        private void CommandOpenAdvanceSettings()
        {
            base.FireModelEvent("OpenAdvanceSettings");
        }

        /// <summary>
        /// Exit is only announced; this component does not end the process itself.
        /// </summary>
        private void CommandExit()
        {            
            base.FireModelEvent("Exit");
        }

        private void CommandOpenAbout()
        {
            base.FireModelEvent("OpenAbout");
        }

        /// <summary>
        /// A distinct event name from OpenAbout, so listeners can tell the two ways of opening the
        /// about view apart.
        /// </summary>
        private void CommandOpenAboutFromActivationReminder()
        {
            base.FireModelEvent("OpenAboutFromActivationReminder");
        }
        private void CommandOpenMoreHistory()
        {
            base.FireModelEvent("OpenMoreHistory");
        }

        #endregion

        #region ICommand

        protected override bool mCanExecute
        {
            get { return true; }
        }

        #endregion
    }
}
