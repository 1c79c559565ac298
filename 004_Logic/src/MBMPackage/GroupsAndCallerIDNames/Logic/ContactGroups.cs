/*
 * Keeps the contact groups, loaded from a cache file, in step with the phone book and exposes them
 * to the UI through a lazily created singleton. InitializeComponent loads the groups, links each
 * member to its phone-book post by ID, and removes and re-saves members whose post no longer
 * exists. Adding, removing and editing groups or memberships change the bound Groups collection
 * and write each affected group back through ContactGroupsDataSource. DeleteGroupFromList asks the
 * user to confirm before removing anything, and SelectedGroup raises a change notification for the
 * view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Security.Cryptography;
using System.IO;
using System.Collections.ObjectModel;
using Calvalin.Mbm.DataAccess;
using Calvalin.Mbm.ModelObject;
using System.Collections;
using System.Windows;


using Calvalin.Mbm.Framework;
using Calvalin.Mbm.Message;

namespace Calvalin.Mbm.ModelComponent
{

    internal partial class ContactGroups : ModelComponentBase, IContactGroups
    {
        /// <summary>
        /// Phone-book posts that group members are resolved against; assigned only in
        /// InitializeComponent, so it is null before that runs.
        /// </summary>
        private ObservableCollection<PhoneBookPostObject> m_contacts;

        static ContactGroups m_instance;

        private ContactGroupObject mSelectedGroup;


        private IPhoneBook PhoneBook
        {
            get { return ModelComponentFactory.GetInstance<IPhoneBook>(); }
        }

        private ISearchManager Search { get { return ModelComponentFactory.GetInstance<ISearchManager>(); } }
        /// <summary>
        /// Texts used for the delete confirmation dialogs.
        /// </summary>
        private Calvalin.Mbm.Message.SmsMessage Message { get { return MbmPresentation.MbmMessage.MessagingMessage; } }

        /// <summary>
        /// Constructor for this class.
        /// </summary>
        private ContactGroups()
        {
        }

        /// <summary>
        /// Get the singleton Instance of ContactGroups
        /// </summary>
        public static ContactGroups Instance
        {
            get
            {
                // Created on first access; the private constructor leaves creation to this getter.
                if (m_instance == null)
                {
                    m_instance = new ContactGroups();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Initializes the ContactGroups
        /// </summary>
        public override void InitializeComponent()
        {
            Groups = ContactGroupsDataSource.GetGroupsOnDisk();
            FirePropertyChanged("Groups");

            m_contacts = this.PhoneBook.ThePhoneBook;

            foreach (ContactGroupObject group in Groups)
            {
                group.setContacts(m_contacts);
                foreach (var contact in group.Contacts)
                {
                    var list = m_contacts.Where(p => p.ID == contact.PhoneBookPostID);
                    contact.Contact = (list.Count() > 0) ? list.First() : null;
                }
                var deleteList = (group.Contacts.Where(p => p.Contact == null));
                if (deleteList.Count() > 0)
                {
                    // Update the group without its deleted members
                    List<ContactGroupPost> deleteMembers = deleteList.ToList();
                    foreach (ContactGroupPost member in deleteMembers)
                    {
                        group.Contacts.Remove(member);
                    }
                    ContactGroupsDataSource.UpdateGroup(group);
                }
            }

        }

        private void InitEvents()
        {

        }

        private void SyncronizeComponent()
        {
        }

        /// <summary>
        /// Dispose all used resources in the object.
        /// </summary>
        public override void Dispose()
        {
        }


        /// <summary>
        /// Delete the group from the list and from the cache file.
        /// </summary>
        /// <param name="cgo">The CGO.</param>
        public void RemoveGroup(ContactGroupObject cgo)
        {
            // Deleted from the cache file first, then from the bound collection, then search is
            // refreshed so it no longer shows the group.
            ContactGroupsDataSource.DeleteGroup(cgo);
            Groups.Remove(cgo);
            Search.Refresh();
            // Each post's group membership is recomputed only when groups are shown on contacts.
            if (MbmPresentation.Customization.Messaging.ShowGroupsInContact)
                foreach (PhoneBookPostObject post in m_contacts)
                    post.UpdateIsInGroups();
        }

        /// <summary>
        /// Add a new group to the ContactGroups list, update the cachefile and returns the new ContactGroupObject.
        /// </summary>
        /// <returns></returns>
        public ContactGroupObject AddGroup()
        {
            // A new group starts with an empty member list linked to the phone book and is written
            // to the cache file before it appears in Groups.
            ContactGroupObject newGroup = ModelObjectFactory.Create<ContactGroupObject>();
            newGroup.Contacts = new ObservableCollection<ContactGroupPost>();
            newGroup.setContacts(m_contacts);

            ContactGroupsDataSource.UpdateGroup(newGroup);

            Groups.Add(newGroup);
            return newGroup;
        }


       /// <summary>
       /// Rewrites one post's membership in the groups listed in its EditGroups, and does nothing
       /// when IsInGroups is empty.
       /// </summary>
       public void UpdateGroup(PhoneBookPostObject post)
        {
            // Removes this post in the groups it has been removed from. 
            // For groups that hold it, the line(s) gets updated. Update the cache file.

            // Removes the contact from groups it shouldn't be in
            ContactGroupPost newContact = ModelObjectFactory.Create<ContactGroupPost>();

            if (post.IsInGroups.Count > 0)
            {

                foreach (var editGroup in post.EditGroups)
                {
                    newContact = ModelObjectFactory.Create<ContactGroupPost>();
                    var list = editGroup.ContactGroup.Contacts.Where(contact => contact.PhoneBookPostID == post.ID);

                    // An existing member is taken out and reused, keeping its number choices;
                    // without exactly one match a fresh member is used instead.
                    if (list.Count() == 1)
                    {
                        newContact = list.First();
                        editGroup.ContactGroup.Contacts.Remove(newContact);
                    }
                    newContact.Contact = post;
                    newContact.PhoneBookPostID = post.ID;
                    // Each number choice survives only if the post still states that number, e.g.
                    // a member using only the home number loses it when the home number is
                    // cleared.
                    newContact.UseMobileNumber = post.MobileNumberStated ? newContact.UseMobileNumber : false;
                    newContact.UseHomeNumber = post.HomeNumberStated ? newContact.UseHomeNumber : false;
                    newContact.UseOtherNumber = post.OtherNumberStated ? newContact.UseOtherNumber : false;
                    newContact.UseWorkNumber = post.WorkNumberStated ? newContact.UseWorkNumber : false;

                    // A member with at least one number left is added back at the end of the
                    // collection; one with none stays out, which drops the post from that group.
                    if (newContact.UseMobileNumber || newContact.UseHomeNumber || newContact.UseOtherNumber || newContact.UseWorkNumber)
                        editGroup.ContactGroup.Contacts.Add(newContact);
                    else
                        editGroup.ContactGroup.Contacts.Remove(newContact);

                    // Each edited group is saved and the post's membership recomputed per group.
                    ContactGroupsDataSource.UpdateGroup(editGroup.ContactGroup);
                    post.UpdateIsInGroups();
                }
            }
        }


        /// <summary>
        /// Contacts deleted from phonebook.
        /// </summary>
        /// <param name="post">The post.</param>
        public void ContactDeletedFromPhonebook(PhoneBookPostObject post)
        {
            // Removes this post from the groups it has been added to. Update the cache file.
            foreach (ContactGroupObject group in Groups)
            {
                // Matching members are copied to a list before removal, because removing while
                // enumerating the Where query would change the collection it reads.
                var list = (group.Contacts.Where(p => p.PhoneBookPostID == post.ID));

                if (list.Count() > 0)
                {
                    // Update the group without its deleted members
                    List<ContactGroupPost> deleteMembers = list.ToList();
                    foreach (ContactGroupPost member in deleteMembers)
                    {
                        group.Contacts.Remove(member);
                    }
                    // Only groups that actually contained the post are rewritten to the cache
                    // file.
                    ContactGroupsDataSource.UpdateGroup(group);
                }
            }
        }

        public ContactGroupObject SelectedGroup
        {
            get
            {
                return mSelectedGroup;
            }
            set
            {
                mSelectedGroup = value;
                // Notifies bound views of the new selection.
                FirePropertyChanged("SelectedGroup");
            }
        }

        /// <summary>
        /// Delete selected group(s) from Groups
        /// </summary>
        /// <param name="items">List with selected groups</param>
        public void DeleteGroupFromList(IList items)
        {
            // List is null when SelectedItems is not yet populated
            if (items == null)
                return;

            // Selection size picks the dialog wording; selecting every group uses the delete-all
            // texts even when there is only one group.
            bool areAllSelected = (items.Count == Groups.Count);
            bool isMultiple = items.Count > 1;
            string question;
            string title;

            if (areAllSelected)
            {
                question = Message.DeleteAllGroupsQuestion;
                title = Message.DeleteAllGroups;

            }
            else if (isMultiple)
            {
                question = Message.DeleteSeveralGroupsQuestion;
                title = Message.DeleteGroups;
            }
            else
            {
                question = Message.DeleteGroupQuestion;
                title = Message.DeleteGroup;
            }

            // Nothing is deleted unless the user answers Yes.
            MbmDialogResult result = MbmPresentation.UserMessage.Show(question, title, MbmMessageBoxButton.YesNo, MbmMessageBoxImage.Question);
            if (result == MbmDialogResult.Yes)
            {
                // IDs are gathered before any removal so the selection list is read in full before
                // Groups changes.
                List<int> selectedGroups = new List<int>();
                foreach (ContactGroupObject cgo in items)
                {
                    selectedGroups.Add(cgo.GroupID);
                }
                foreach (int id in selectedGroups)
                {
                    // Each group is looked up again by ID and removed through RemoveGroup, which
                    // also deletes it from disk and refreshes search.
                    ContactGroupObject group = Groups.First(p => p.GroupID == id);
                    if (group != null)
                        RemoveGroup(group);
                }
            }
        }
    }
}
