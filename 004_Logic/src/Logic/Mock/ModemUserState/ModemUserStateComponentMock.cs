/*
 * Remembers which tab is selected in the main window, the settings view and the usage view, as
 * plain integers. Each setter stores the index with no range check, so negative or out-of-range
 * values are kept as given. It also reports the change every time, even if the index is unchanged.
 * All three indices start at 0, and unlike the other components here the class is public.
 */
namespace Calvalin.Mbm.ModelComponent.Mock {
    public class ModemUserStateComponentMock : 
       ModelComponentBase,
       IModemUserStateComponent
    {
        #region IModemUserStateComponent Members

        private int mSelectedGUITab;
        public int SelectedGUITab
        {
            get
            {
                return this.mSelectedGUITab;
            }
            set
            {
                this.mSelectedGUITab = value;
                this.FirePropertyChanged("SelectedGUITab");
            }
        }

        private int mSelectedSettingsTab;
        public int SelectedSettingsTab
        {
            get
            {
                return this.mSelectedSettingsTab;
            }
            set
            {
                this.mSelectedSettingsTab = value;
                this.FirePropertyChanged("SelectedSettingsTab");
            }
        }

        private int mSelectedUsageTab;
        public int SelectedUsageTab
        {
            get
            {
                return this.mSelectedUsageTab;
            }
            set
            {
                this.mSelectedUsageTab = value;
                this.FirePropertyChanged("SelectedUsageTab");
            }
        }

        #endregion

        #region IModelComponent Members

        protected override bool mCanExecute
        {
            get { return true; }
        }

        protected override void HandleCommandExecute(string message)
        {
        }

        public override void InitializeComponent()
        {
        }

        public override void Dispose()
        {
        }

        #endregion

        /// <summary>
        /// Nothing to set up; the tab fields keep their default of 0.
        /// </summary>
        public ModemUserStateComponentMock()
        {
        }
    }
}
