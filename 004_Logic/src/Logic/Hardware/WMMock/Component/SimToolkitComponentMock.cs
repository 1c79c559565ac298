/*
 * Mock of the SIM toolkit model component. Menu availability, the support flag, the menu items,
 * both titles and the selected item are plain fields that callers set. Each setter raises a
 * property-change notification whose name is produced by MbmFramework.Text.String.GetName from a
 * lambda over the property. Commands are always executable and ignored, and initialization and
 * disposal are no-ops.
 */
using System.Collections.Generic;
using Calvalin.Mbm.ModelComponent;

namespace Calvalin.Mbm.ModelComponent.Mock
{
    class SimToolkitComponentMock : ModelComponentBase, ISimToolkitComponent
    {

        #region ISimToolkitComponent Members

        private bool mIsMenuAvailable;
        /// <summary>
        /// IsMenuAvailable
        /// </summary>
        public bool IsMenuAvailable
        {
            get { return mIsMenuAvailable; }
            set
            {
                mIsMenuAvailable = value;
                // Notifies on every assignment, including assigning the value already held.
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => IsMenuAvailable));
            }
        }


        private bool mIsSupported;
        /// <summary>
        /// IsSupported
        /// </summary>
        public bool IsSupported
        {
            get { return mIsSupported; }
            set
            {
                mIsSupported = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => IsSupported));
            }
        }


        private List<ToolkitMenuItem> mMenu;
        /// <summary>
        /// Menu
        /// </summary>
        public List<ToolkitMenuItem> Menu
        {
            get { return mMenu; }
            set
            {
                // Only replacing the list raises a notification. Adding or removing items in the
                // existing list does not, so bound views see such edits only after a new list is
                // assigned.
                mMenu = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => Menu));
            }
        }


        private string mMenuTitle;
        /// <summary>
        /// MenuTitle
        /// </summary>
        public string MenuTitle
        {
            get { return mMenuTitle; }
            set
            {
                mMenuTitle = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => MenuTitle));
            }
        }


        private ToolkitMenuItem mSelectedItem;
        /// <summary>
        /// SelectedItem
        /// </summary>
        public ToolkitMenuItem SelectedItem
        {
            get { return mSelectedItem; }
            set
            {
                // The value is not checked against Menu, so it may hold an item that is absent
                // from the current list.
                mSelectedItem = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => SelectedItem));
            }
        }


        private string mToolkitTitle;
        /// <summary>
        /// ToolkitTitle
        /// </summary>
        public string ToolkitTitle
        {
            get { return mToolkitTitle; }
            set
            {
                mToolkitTitle = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => ToolkitTitle));
            }
        }

        #endregion

        #region ICommand Members

        /// <summary>
        /// mCanExecute 
        /// </summary>
        protected override bool mCanExecute
        {
            // Always true: the mock never refuses a command.
            get { return true; }
        }

        /// <summary>
        /// HandleCommandExecute 
        /// </summary>
        protected override void HandleCommandExecute(string message)
        {
        }

        #endregion

        #region IModelComponent Member

        /// <summary>
        /// Nothing to set up; the flags stay false and the references null until assigned.
        /// </summary>
        public override void InitializeComponent()
        {

            //This method is mocked, so do nothing in here. 

        }

        #endregion

        #region IDisposable Member

        /// <summary>
        /// Owns no resources to release.
        /// </summary>
        public override void Dispose()
        { }

        #endregion
    }
}
