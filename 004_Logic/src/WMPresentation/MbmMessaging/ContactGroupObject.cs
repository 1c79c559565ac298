/*
 * Represents a named group of phonebook contacts, where each entry records which of a contact's
 * four numbers (home, mobile, other, work) to use. Command strings drive an edit, save and cancel
 * cycle. StartEdit snapshots the name and contact list and copies each entry's choices onto the
 * phonebook entries' selection flags. SaveEdit rebuilds Contacts from those flags, clears them and
 * persists the group. CancelEdit restores the snapshot, or removes a new group that is still
 * empty. setContacts must be called before PhoneBook, StartEdit or SaveEdit, because PhoneBook
 * reads that collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.DataAccess;
using Calvalin.Mbm.ModelComponent;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.Messaging.Style;

namespace Calvalin.Mbm.ModelObject
{
    public class ContactGroupObject : ModelObjectBase
    {
        #region UI Properties
        /// <summary>
        /// Fetched from the factory on every read.
        /// </summary>
        public IMessagingUserState UserState
        {
            get { return ModelComponentFactory.GetInstance<IMessagingUserState>(); }
        }

        public MessagingStyle Style
        {
            get { return MbmPresentation.MbmStyle.MessagingStyle; }
        }

        public int GroupID { get; set; }

        public ObservableCollection<ContactGroupPost> Contacts { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Raises no notification when set; StartEdit raises "IsExpanded" itself.
        /// </summary>
        public bool IsExpanded { get; set; }

        bool m_isEditing = false;
        /// <summary>
        /// Notifies only when the value actually changes.
        /// </summary>
        public bool IsEditing
        {
            get { return m_isEditing; }
            set
            {
                if (m_isEditing != value)
                {
                    m_isEditing = value;
                    OnPropertyChanged("IsEditing");
                }
            }
        }

        public SmsMessage Message
        {
            get { return MbmPresentation.MbmMessage.MessagingMessage; }
        }

        public SMSCustomization Customization
        {
            get { return MbmPresentation.Customization.Messaging; }
        }

        /// <summary>
        /// Snapshot taken by StartEdit and cleared by SaveEdit. A null name together with an empty
        /// Contacts marks a group that has never been saved.
        /// </summary>
        string m_originalName;
        /// <summary>
        /// Holds the same collection object as Contacts, not a copy, so changes made to that
        /// collection are visible through this field too.
        /// </summary>
        ObservableCollection<ContactGroupPost> m_originalContacts;

        ObservableCollection<PhoneBookPostObject> m_contacts;
        /// <summary>
        /// Returns a new list sorted by Name on every read. The stored collection must already be
        /// set, or the LINQ query throws.
        /// </summary>
        public List<PhoneBookPostObject> PhoneBook
        {
            get
            {
                var q = from p in m_contacts
                        orderby p.Name
                        select p;

                return q.ToList<PhoneBookPostObject>();
            }
        }
        public void setContacts(ObservableCollection<PhoneBookPostObject> con)
        {
            m_contacts = con;
        }

        public void CancelEdit()
        {
            // A group with no saved name and no contacts is removed. Otherwise the snapshot is
            // restored; for example, editing "Family" to "Fam" and cancelling brings back
            // "Family".
            if (m_originalName == null && Contacts.Count == 0)
            {
                ContactGroups.Instance.RemoveGroup(this);
            }
            else if (m_originalName != null || m_originalContacts.Count != 0)
            {
                Name = m_originalName;
                Contacts = m_originalContacts;
                OnPropertyChanged("Contacts");
                OnPropertyChanged("Name");
            }

            // Editing ends on every path, including removal.
            IsEditing = false;
        }

        public void StartEdit()
        {
            m_originalName = Name;
            m_originalContacts = Contacts;
            IsEditing = true;
            IsExpanded = true;

            //Update IsSelected to reflect number selections
            foreach (PhoneBookPostObject p in PhoneBook)
            {
                p.HomeNumberIsSelected = false;
                p.MobileNumberIsSelected = false;
                p.OtherNumberIsSelected = false;
                p.WorkNumberIsSelected = false;
            }

            foreach (ContactGroupPost cgp in Contacts)
            {
                // Entries without a resolved contact are skipped.
                if (cgp.Contact != null)
                {
                    cgp.Contact.HomeNumberIsSelected = cgp.UseHomeNumber;
                    cgp.Contact.MobileNumberIsSelected = cgp.UseMobileNumber;
                    cgp.Contact.OtherNumberIsSelected = cgp.UseOtherNumber;
                    cgp.Contact.WorkNumberIsSelected = cgp.UseWorkNumber;
                }
            }
            OnPropertyChanged("PhoneBook");
            OnPropertyChanged("IsExpanded");
        }

        public void SaveEdit()
        {
            // A blank or whitespace-only name shows a message and leaves the group in edit mode,
            // with nothing changed.
            if (Name == null || Name.Trim().Equals(string.Empty))
            {
                MbmPresentation.UserMessage.Show(Message.StateGroupName, Message.Information, MbmMessageBoxButton.OK, MbmMessageBoxImage.Information);
            }
            else
            {
                m_originalName = null;

                // The list is rebuilt from the selection flags. For example, an entry with mobile
                // and work selected becomes one post with UseMobileNumber and UseWorkNumber true.
                Contacts.Clear();

                foreach (PhoneBookPostObject pbp in PhoneBook)
                {
                    if (pbp.HomeNumberIsSelected ||
                        pbp.MobileNumberIsSelected ||
                        pbp.OtherNumberIsSelected ||
                        pbp.WorkNumberIsSelected)
                    {
                        ContactGroupPost newPost = ModelObjectFactory.Create<ContactGroupPost>();

                        newPost.Contact = pbp;
                        newPost.PhoneBookPostID = pbp.ID;
                        newPost.UseHomeNumber = pbp.HomeNumberIsSelected;
                        newPost.UseMobileNumber = pbp.MobileNumberIsSelected;
                        newPost.UseOtherNumber = pbp.OtherNumberIsSelected;
                        newPost.UseWorkNumber = pbp.WorkNumberIsSelected;

                        Contacts.Add(newPost);

                        // Flags are reset once copied, so the next group edit starts clean.
                        pbp.HomeNumberIsSelected = false;
                        pbp.MobileNumberIsSelected = false;
                        pbp.OtherNumberIsSelected = false;
                        pbp.WorkNumberIsSelected = false;
                    }

                    // Runs for every phonebook entry, selected or not.
                    pbp.UpdateIsInGroups();
                }

                // Persists the rebuilt group before editing ends.
                ContactGroupsDataSource.UpdateGroup(this);

                IsEditing = false;

                OnPropertyChanged("Name");
            }
        }

        #endregion

        void OnPropertyChanged(string name)
        {
            FirePropertyChanged(name);
        }

        public ContactGroupObject()
        {
            
        }

        #region Overrides for ModelObjectBase

        protected override bool mCanExecute
        {
            get { return true; }
        }

        /// <summary>
        /// Handle all non GUI commands
        /// </summary>
        /// <param name="message"></param>
        protected override void HandleCommandExecute(string message)
        {
            // Unknown command strings are ignored.
            switch (message)
            {
                case "EditContactGroup":
                    {
                        CommandEditContactGroup();
                        break;
                    }

                case "SaveContactGroup":
                    {
                        CommandSaveContactGroup();
                        break;
                    }

                case "CancelEditContactGroup":
                    {
                        CommandCancelEditContactGroup();
                        break;
                    }

                case "SendSmsToContactGroup":
                    {
                        CommandSendSmsToContactGroup();
                        break;
                    }

                case "RemoveContactGroup":
                    {
                        CommandRemoveContactGroup();
                        break;
                    }

                default:
                    {
                        break;
                    }
            }
        }

        private void CommandRemoveContactGroup()
        {
            String messageToUser = this.Message.DeleteGroupQuestion;
            // Only a Yes answer removes the group.
            MbmDialogResult result = MbmPresentation.UserMessage.Show(messageToUser, this.Message.DeleteGroup, MbmMessageBoxButton.YesNo, MbmMessageBoxImage.Question);
            if (result == MbmDialogResult.Yes)
            {
                MessagingModel.Instance.Groups.RemoveGroup(this);
            }
        }

        private void CommandSendSmsToContactGroup()
        {
            // Sending is handed to the messaging model together with this group.
            MessagingModel.Instance.SendMessage.SendSMSToGroup(this);
        }

        private void CommandCancelEditContactGroup()
        {
            this.CancelEdit();
        }

        private void CommandSaveContactGroup()
        {
            this.SaveEdit();
        }

        private void CommandEditContactGroup()
        {
            this.StartEdit();
        }

        #endregion

    }
}
