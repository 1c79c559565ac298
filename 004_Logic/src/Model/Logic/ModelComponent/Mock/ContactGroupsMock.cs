/*
 * Implements IContactGroups, and only its two properties do anything: SelectedGroup and Groups
 * store the assigned value and fire its name on every set, without a change check. All group
 * operations have empty bodies, and AddGroup returns null, so callers must cope with a null new
 * group.
 */
using System;
using System.Collections.ObjectModel;
using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.ModelComponent.Mock
{
    internal class ContactGroupsMock : ModelComponentBase, IContactGroups
    {
        #region IContactGroups Members

        public ContactGroupObject SelectedGroup
        {
            get { return mSelectedGroup; }
            set
            {
                mSelectedGroup = value;
                FirePropertyChanged(Calvalin.Mbm.MbmFramework.Text.String.GetName(() => SelectedGroup));
            }
        }

        private ContactGroupObject mSelectedGroup;
        /// <summary>
        /// Groups is null until it is assigned; no collection is created here.
        /// </summary>
        private ObservableCollection<ContactGroupObject> mGroups;
        public ObservableCollection<ContactGroupObject> Groups
        {
            get { return mGroups; }
            set
            {
                mGroups = value;
                FirePropertyChanged(Calvalin.Mbm.MbmFramework.Text.String.GetName(() => Groups));
            }
        }

        /// <summary>
        /// Delete, remove, update and phonebook-deletion calls leave Groups and SelectedGroup
        /// untouched.
        /// </summary>
        public void DeleteGroupFromList(System.Collections.IList items) { }

        public void RemoveGroup(ContactGroupObject cgo) { }

        public ContactGroupObject AddGroup() { return null; }

        public void UpdateGroup(PhoneBookPostObject post) { }

        public void ContactDeletedFromPhonebook(PhoneBookPostObject post) { }

        #endregion

        #region IModelComponentBase

        protected override bool mCanExecute
        {
            get { return true; }
        }

        protected override void HandleCommandExecute(string message)
        {
        }

        #endregion

        #region IModelComponent Members

        public override void InitializeComponent()
        {
        }

        public override void Dispose()
        {
        }

        #endregion
    }
}
