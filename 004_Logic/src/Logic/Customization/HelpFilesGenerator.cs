using System.Threading;

namespace Calvalin.Mbm.ModelComponent.Customization
{
    /// <summary>
    /// Generates the images of the help files for a branding, when the customization tool is started
    /// with the arguments "HelpFiles &lt;brandingFolder&gt; &lt;imageFolder&gt;".
    /// </summary>
    class HelpFilesGenerator : ModelComponentBase
    {
        #region Members

        private static HelpFilesGenerator mInstance;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the folder of the customization project whose branding the images show.
        /// </summary>
        public string BrandingFolderPath { get; set; }

        /// <summary>
        /// Gets or sets the folder the images are saved in.
        /// </summary>
        public string ImageFolderPath { get; set; }

        /// <summary>
        /// Gets whether the tool was started to generate the help file images.
        /// </summary>
        public bool HelpFileImageGenerationEnabled
        {
            get { return !string.IsNullOrEmpty(BrandingFolderPath) && !string.IsNullOrEmpty(ImageFolderPath); }
        }

        private CustomizationProject Project { get { return ModelComponentFactory.GetInstance<CustomizationProject>(); } }

        private SnapshotGenerator Snapshots { get { return ModelComponentFactory.GetInstance<SnapshotGenerator>(); } }

        #endregion

        #region Singleton

        public static HelpFilesGenerator Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new HelpFilesGenerator();
                }

                return mInstance;
            }
        }

        private HelpFilesGenerator()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Opens the branding folder and saves the screen shots of its branding in the image folder.
        /// The screen shots are taken off the GUI thread, as the snapshot generator does.
        /// </summary>
        public void GenerateHelpFileImages()
        {
            Project.Open(BrandingFolderPath);
            ImageCaptureCotopaxiConfig.ImageFolderPath = ImageFolderPath;
            ThreadPool.QueueUserWorkItem(state => Snapshots.CreateCustImages());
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
