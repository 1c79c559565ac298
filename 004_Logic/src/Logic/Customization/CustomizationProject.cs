using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Calvalin.Mbm.ModelObject;
using Calvalin.Mbm.ModelObject.Customization;

namespace Calvalin.Mbm.ModelComponent.Customization
{
    /// <summary>
    /// The customization project: a folder holding the OEM branding (OEMGeneric.cust.xml, OEMGeneric.&lt;image&gt;),
    /// the operator brandings (&lt;Folder&gt;.cust.xml, &lt;Folder&gt;.&lt;image&gt;) and the operator mapping (OM.xml),
    /// and the brandings loaded from it.
    /// </summary>
    class CustomizationProject : ModelComponentBase
    {
        #region Members

        private const string OEM_FOLDER = "OEMGeneric";

        private static CustomizationProject mInstance;

        private string mRootPath = string.Empty;

        private ObservableCollection<Branding> mBrandings = new ObservableCollection<Branding>();

        private Branding mSelectedBranding;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the folder of the project, ending with a directory separator.
        /// </summary>
        public string RootPath
        {
            get
            {
                return mRootPath;
            }

            set
            {
                mRootPath = value.EndsWith(Path.DirectorySeparatorChar.ToString()) ? value : value + Path.DirectorySeparatorChar;
                FirePropertyChanged("RootPath");
                FirePropertyChanged("ResourcePath");
            }
        }

        /// <summary>
        /// Gets the folder of the customization files, ending with a directory separator.
        /// </summary>
        public string ResourcePath
        {
            get { return mRootPath; }
        }

        /// <summary>
        /// Gets the brandings of the project: the OEM branding first, then one per operator.
        /// </summary>
        public ObservableCollection<Branding> Brandings
        {
            get { return mBrandings; }
        }

        /// <summary>
        /// Gets or sets the branding that is edited; the previews show it.
        /// </summary>
        public Branding SelectedBranding
        {
            get
            {
                return mSelectedBranding;
            }

            set
            {
                mSelectedBranding = value;
                if (mSelectedBranding != null)
                {
                    mSelectedBranding.UpdateGUICustimization();
                }
                FirePropertyChanged("SelectedBranding");
            }
        }

        /// <summary>
        /// Gets whether a branding of the project has unsaved changes.
        /// </summary>
        public bool HasChanged
        {
            get { return mBrandings.Any(b => b.HasChanged); }
        }

        #endregion

        #region Singleton

        public static CustomizationProject Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new CustomizationProject();
                }

                return mInstance;
            }
        }

        private CustomizationProject()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Opens the project in a folder: the OEM branding and a branding for each operator of OM.xml.
        /// </summary>
        public void Open(string rootPath)
        {
            RootPath = rootPath;
            mBrandings.Clear();
            mBrandings.Add(CreateBranding(OEM_FOLDER, OEM_FOLDER, true));

            string operatorsXml = ResourcePath + "OM.xml";
            if (File.Exists(operatorsXml))
            {
                foreach (XElement operatorElement in XElement.Load(operatorsXml).Elements("Operator"))
                {
                    mBrandings.Add(CreateBranding(operatorElement.Attribute("Name").Value, operatorElement.Attribute("Folder").Value, false));
                }
            }

            SelectedBranding = mBrandings[0];
            FirePropertyChanged("HasChanged");
        }

        /// <summary>
        /// Adds a new operator branding (saved with SaveBranding).
        /// </summary>
        public void AddOperator(string name, string folder)
        {
            Branding branding = CreateBranding(name, folder, false);
            branding.HasChanged = true;
            mBrandings.Add(branding);
            SelectedBranding = branding;
        }

        /// <summary>
        /// Deletes an operator branding: its entry in OM.xml and its files.
        /// </summary>
        public void RemoveBranding(Branding branding)
        {
            if (branding == null || branding.IsOEMGeneric)
            {
                return;
            }

            branding.CleanUpBeforeRemove();
            mBrandings.Remove(branding);
            if (mSelectedBranding == branding)
            {
                SelectedBranding = mBrandings[0];
            }
            FirePropertyChanged("HasChanged");
        }

        public void RaisePropertyChanged(string propertyName)
        {
            FirePropertyChanged(propertyName);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A branding with its generic, OEM and (for an operator) operator values.
        /// </summary>
        private Branding CreateBranding(string name, string folder, bool isOemGeneric)
        {
            Branding branding = ModelObjectFactory.Create<Branding>();
            branding.Name = name;
            branding.Folder = folder;
            branding.IsOEMGeneric = isOemGeneric;
            branding.SetGenericBranding();
            branding.SetOemBranding();
            branding.SetOperatorBranding();
            return branding;
        }

        #endregion

        #region ModelComponentBase

        protected override bool mCanExecute
        {
            get { return true; }
        }

        protected override void HandleCommandExecute(string message)
        {
            switch (message)
            {
                case "Open":
                    FolderBrowserDialog folderDialog = new FolderBrowserDialog();
                    if (folderDialog.ShowDialog() == DialogResult.OK)
                    {
                        Open(folderDialog.SelectedPath);
                    }
                    break;
                case "Save":
                    foreach (Branding branding in mBrandings)
                    {
                        branding.SaveBranding();
                    }
                    FirePropertyChanged("HasChanged");
                    break;
                case "Remove":
                    RemoveBranding(mSelectedBranding);
                    break;
                default:
                    break;
            }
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
