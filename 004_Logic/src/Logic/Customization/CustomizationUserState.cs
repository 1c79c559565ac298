namespace Calvalin.Mbm.ModelComponent.Customization
{
    /// <summary>
    /// What the user has chosen to see in the customization tool.
    /// </summary>
    class CustomizationUserState : ModelComponentBase
    {
        #region Members

        private static CustomizationUserState mInstance;

        private bool mShowSingleAppCustimization;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets whether the single application customization values are shown (and loaded with a branding).
        /// </summary>
        public bool ShowSingleAppCustimization
        {
            get
            {
                return mShowSingleAppCustimization;
            }

            set
            {
                mShowSingleAppCustimization = value;
                FirePropertyChanged("ShowSingleAppCustimization");
            }
        }

        #endregion

        #region Singleton

        public static CustomizationUserState Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new CustomizationUserState();
                }

                return mInstance;
            }
        }

        private CustomizationUserState()
        {
        }

        #endregion

        #region ModelComponentBase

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
    }
}
