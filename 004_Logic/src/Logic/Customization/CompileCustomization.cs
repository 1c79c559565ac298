namespace Calvalin.Mbm.ModelComponent.Customization
{
    /// <summary>
    /// Compiles the customization project. Nothing in the customization tool uses more of it than its start and end.
    /// </summary>
    class CompileCustomization : ModelComponentBase
    {
        #region Singleton

        private static CompileCustomization mInstance;

        public static CompileCustomization Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new CompileCustomization();
                }

                return mInstance;
            }
        }

        private CompileCustomization()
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
