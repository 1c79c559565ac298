using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Messaging.Style;
using Calvalin.Mbm.ModelComponent;


namespace Calvalin.Mbm.ModelObject
{
    /// <summary>
    /// Represents a contact in the phone book
    /// </summary>
    public class PhoneBookPostObject : ModelObjectBase
    {
        /// <summary>
        /// Resolved from the factory on every access. The constructor subscribes to whichever
        /// instance is returned at that moment.
        /// </summary>
        IDeviceComponent Device { get => ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        public IMessagingUserState UserState { get => ModelComponentFactory.GetInstance<IMessagingUserState>(); }

        private string m_name;
        private string m_mobileNumber;
        private string m_homeNumber;
        private string m_workNumber;
        private bool m_workNumberIsSelected;
        private bool m_homeNumberIsSelected;
        private bool m_mobileNumberIsSelected;
        private ObservableCollection<GroupsHelper> m_isInGroups;
        private ObservableCollection<GroupsHelper> m_editGroups;

        private bool m_showGroups;
        private int otherNumberSimId;
        private string otherNumber;

        private string m_emailAddress;
        private bool otherNumberIsSelected;

        private bool m_isSavedOnSim;
        private bool legacyNumberFormat;

        private bool m_isEditing;

        /// <summary>
        /// Gets the PhonebookID of the contact
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Collection containing groups which contacts is in
        /// </summary>
        public ObservableCollection<GroupsHelper> IsInGroups
        {
            get
            {
                // Built lazily on first read. Later membership changes only show after
                // UpdateIsInGroups is called again.
                if (m_isInGroups == null)
                {
                    UpdateIsInGroups();
                }
                return m_isInGroups;
            }
        }
        /// <summary>
        /// Collection containing all current groups and whether buddy is in group or not
        /// 
        /// </summary>
        public ObservableCollection<GroupsHelper> EditGroups
        {
            get
            {
                // Built lazily on first read. CommandEditPost rebuilds it each time editing
                // starts.
                if (m_editGroups == null)
                {
                    UpdateEditGroups();
                }
                return m_editGroups;
            }
        }
        /// <summary>
        /// Gets and sets if group list should be shown or not
        /// </summary>
        public bool ShowGroups
        {
            get { return m_showGroups; }
            set
            {
                if (value != m_showGroups)
                {
                    m_showGroups = value;
                    FirePropertyChanged("ShowGroups");
                }
            }
        }
        /// <summary>
        /// Gets if SIM is available for save
        /// </summary>
        public bool IsSimAvailable { get { return Device.SimLockState == Calvalin.MBM.LockType.Unlock; } }
        /// <summary>
        /// Gets or sets the SIM Index for number 1 of a contact
        /// </summary>
        public int MobileNumberSimID { get; set; }
        /// <summary>
        /// Gets or sets the SIM Index for number 2 of a contact
        /// </summary>
        public int WorkNumberSimID { get; set; }
        /// <summary>
        /// Gets or sets the SIM Index for number 3 of a contact
        /// </summary>
        public int HomeNumberSimID { get; set; }
        /// <summary>
        /// Gets or sets the SIM Index for free selectable number of a contact
        /// </summary>
        public int OtherNumberSimId
        {
            get
            {
                return otherNumberSimId;
            }
            set
            {
                otherNumberSimId = value;
            }
        }
        /// <summary>
        /// Gets or sets the name of a contact
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set
            {
                if (value != m_name)
                {
                    m_name = value;
                    FirePropertyChanged("Name");
                }
            }
        }
        /// <summary>
        /// Gets or sets the mobile number of a contact
        /// </summary>
        public string MobileNumber
        {
            get { return m_mobileNumber; }
            set
            {
                if (value != m_mobileNumber)
                {
                    m_mobileNumber = value;
                    FirePropertyChanged("MobileNumber");
                }
            }
        }
        /// <summary>
        /// Gets or sets the home number of a contact
        /// </summary>
        public string HomeNumber
        {
            get { return m_homeNumber; }
            set
            {
                if (value != m_homeNumber)
                {
                    m_homeNumber = value;
                    FirePropertyChanged("HomeNumber");
                }
            }
        }
        /// <summary>
        /// Gets or sets the work number of a contact
        /// </summary>
        public string WorkNumber
        {
            get { return m_workNumber; }
            set
            {
                if (value != m_workNumber)
                {
                    m_workNumber = value;
                    FirePropertyChanged("WorkNumber");
                }
            }
        }

        /// <summary>
        /// Gets or sets a freely selectable number of a contact
        /// </summary>
        public string OtherNumber
        {
            get
            {
                return otherNumber;
            }
            set
            {
                if (value != otherNumber)
                {
                    otherNumber = value;
                    FirePropertyChanged("OtherNumber");
                }
            }
        }
        /// <summary>
        /// Gets or sets the Email Address
        /// </summary>
        public string EmailAddress
        {
            get { return m_emailAddress; }
            set
            {
                if (value != m_emailAddress)
                {
                    m_emailAddress = value;
                    FirePropertyChanged("EmailAddress");
                }
            }
        }
        /// <summary>
        /// Gets or sets whether the contact is selected to receive an SMS message via number 2 (work)
        /// </summary>
        public bool WorkNumberIsSelected
        {
            get { return m_workNumberIsSelected; }
            set
            {
                if (value != m_workNumberIsSelected)
                {
                    m_workNumberIsSelected = value;
                    FirePropertyChanged("WorkNumberIsSelected");
                }
            }
        }
        /// <summary>
        /// Gets or sets whether the contact is selected to receive an SMS message via number 3 (Home)
        /// </summary>
        public bool HomeNumberIsSelected
        {
            get { return m_homeNumberIsSelected; }
            set
            {
                if (value != m_homeNumberIsSelected)
                {
                    m_homeNumberIsSelected = value;
                    FirePropertyChanged("HomeNumberIsSelected");
                }
            }
        }
        /// <summary>
        /// Gets or sets whether the contact is selected to receive an SMS message via number 1 (Mobile)
        /// </summary>
        public bool MobileNumberIsSelected
        {
            get { return m_mobileNumberIsSelected; }
            set
            {
                if (value != m_mobileNumberIsSelected)
                {
                    m_mobileNumberIsSelected = value;
                    FirePropertyChanged("MobileNumberIsSelected");
                }
            }
        }
        /// <summary>
        /// Gets or sets whether the contact is selected to receive an SMS message via number 4 (Other)
        /// </summary>
        public bool OtherNumberIsSelected
        {
            get
            {
                return otherNumberIsSelected;
            }
            set
            {
                if (value != otherNumberIsSelected)
                {
                    otherNumberIsSelected = value;
                    FirePropertyChanged("OtherNumberIsSelected");
                }
            }
        }
        /// <summary>
        /// Gets or sets the language specific strings for an SMS message
        /// </summary>
        public SmsMessage Message { get; set; }
        /// <summary>
        /// Gets the language specific strings for customization
        /// </summary>
        public SMSCustomization Customization { get => MbmPresentation.Customization.Messaging; }
        /// <summary>
        /// Gets the uhp styles for the messaging application
        /// </summary>
        public MessagingStyle Style { get => MbmPresentation.MbmStyle.MessagingStyle; }
        /// <summary>
        /// Gets or sets whether the contact is saved on the SIM or not
        /// </summary>
        public bool IsSavedOnSim
        {
            // Notifies on every assignment, even when the value is unchanged.
            get { return m_isSavedOnSim; }
            set
            {
                m_isSavedOnSim = value;
                FirePropertyChanged("IsSavedOnSim");
            }
        }
        /// <summary>
        /// Gets or sets the interpretation of number format for backwards compatability
        /// </summary>
        public bool LegacyNumberFormat
        {
            get
            {
                return legacyNumberFormat;
            }
            // Raises no change notification, unlike the other stored fields.
            set
            {
                legacyNumberFormat = value;
            }
        }
        /// <summary>
        /// Gets wheter a work number is stated or not
        /// </summary>
        public bool WorkNumberStated
        {
            get
            {
                // The setters accept null, and a null number makes these Stated getters throw. The
                // constructor starts every number as empty.
                if (m_workNumber.Length > 0)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Gets wheter a mobile number is stated or not
        /// </summary>
        public bool MobileNumberStated
        {
            get
            {
                if (m_mobileNumber.Length > 0)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Gets wheter a home number is stated or not
        /// </summary>
        public bool HomeNumberStated
        {
            get
            {
                if (m_homeNumber.Length > 0)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Gets a freely selectable number is stated or not
        /// </summary>
        public bool OtherNumberStated
        {
            get
            {
                if (otherNumber.Length > 0)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Gets wheter a outgoing message is in resend state
        /// </summary>
        public bool IsResendingOutbox
        {
            // Reads live state from the model on each access. No change notification is raised for
            // it here.
            get { return MessagingModel.Instance.SendMessage.IsResendingOutbox; }
        }


        /// <summary>
        /// Flag if the phonebook contact is in edit mode or not
        /// </summary>
        public bool IsEditing
        {
            get
            {
                return m_isEditing;
            }
            set
            {
                if (m_isEditing != value)
                {
                    m_isEditing = value;
                    RaisePropertyChanged("IsEditing");
                }
            }
        }

        /// <summary>
        /// Creates a empty instance of the object
        /// </summary>
        public PhoneBookPostObject() : base()
        {
            // -1 marks an ID or SIM index that has no stored value yet. CommandCancelEditPost
            // treats ID < 0 as a contact that was never saved. The numbers start empty so the
            // Stated getters and UpdateEditGroups can call Length and Equals on them.
            Message = MbmPresentation.MbmMessage.MessagingMessage;
            ID = -1;
            MobileNumberSimID = -1;
            WorkNumberSimID = -1;
            HomeNumberSimID = -1;
            otherNumberSimId = -1;
            m_name = "";
            m_workNumber = "";
            m_mobileNumber = "";
            m_homeNumber = "";
            otherNumber = "";
            legacyNumberFormat = false;
            m_emailAddress = string.Empty;

            // Every instance subscribes to the device so IsSimAvailable can be refreshed. The
            // device holds a reference to this object through the handler.
            Device.PropertyChanged += Device_PropertyChanged;
        }

        private void Device_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Relays SIM lock changes so bindings on IsSimAvailable re-read it.
            if (e.PropertyName.Equals("SimLockState"))
            {
                FirePropertyChanged("IsSimAvailable");
            }
        }

        /// <summary>
        /// Updates the group property (EditGroups) with a list over all groups and whether the contact is in them or not
        /// </summary>
        public void UpdateEditGroups()
        {
            // The same collection instance is reused and refilled, so views bound to EditGroups
            // stay attached.
            if (m_editGroups == null)
            {
                m_editGroups = new ObservableCollection<GroupsHelper>();
            }
            var model = ContactGroups.Instance;
            m_editGroups.Clear();

            foreach (var c in model.Groups)
            {
                var g = ModelObjectFactory.Create<GroupsHelper>();

                g.Name = c.Name;

                // Matches group entries to this contact by ID. A new contact with ID -1 matches
                // any entry that also holds -1.
                var t = c.Contacts.Where(x => x.PhoneBookPostID == ID);
                // Flags are copied only when exactly one entry matches. Zero or duplicate entries
                // leave all four selected flags false.
                if (t.Count() == 1)
                {
                    var p = t.First();

                    g.MobileNumberIsSelected = p.UseMobileNumber;
                    g.WorkNumberIsSelected = p.UseWorkNumber;
                    g.HomeNumberIsSelected = p.UseHomeNumber;
                    g.OtherNumberIsSelected = p.UseOtherNumber;
                }
                g.ContactGroup = c;

                // Describes this contact's numbers and is identical for every group row. A null
                // number makes Equals throw.
                g.MobileNumberStated = !MobileNumber.Equals(string.Empty);
                g.WorkNumberStated = !WorkNumber.Equals(string.Empty);
                g.HomeNumberStated = !HomeNumber.Equals(string.Empty);
                g.OtherNumberStated = !OtherNumber.Equals(string.Empty);

                m_editGroups.Add(g);
            }
        }
        /// <summary>
        /// Updates the group property (IsInGroups) with a list containing the groups the contact is in
        /// </summary>
        public void UpdateIsInGroups()
        {
            // The same collection instance is reused, so views bound to IsInGroups stay attached.
            if (m_isInGroups == null)
            {
                m_isInGroups = new ObservableCollection<GroupsHelper>();
            }

            var model = ContactGroups.Instance;

            m_isInGroups.Clear();

            // Get all groups that the contact is in
            IEnumerable<ContactGroupObject> groups = from contact
                                                     in model.Groups
                                                     where contact.Contacts.Any(p => p.PhoneBookPostID == ID)
                                                     select contact;

            // The query uses Any, so a contact listed twice in one group still gives one row. Only
            // Name is set on these rows.
            foreach (var g in groups)
            {
                var gh = ModelObjectFactory.Create<GroupsHelper>();
                gh.Name = g.Name;

                m_isInGroups.Add(gh);
            }
        }

        /// <summary>
        /// Public wrapper around FirePropertyChanged. IsEditing raises its notification through it.
        /// </summary>
        public void RaisePropertyChanged(string name)
        {
            FirePropertyChanged(name);
        }

        /// <summary>
        /// Deletes this contact
        /// </summary>
        private void CommandDeletePost()
        {
            MessagingModel.Instance.PhoneBook.DeletePostFromPhoneBook(this);
        }

        private void CommandCancelEditPost()
        {
            // Pairs with the BeginEdit in CommandEditPost and runs before any deletion.
            CancelEdit();
            // An ID still at the constructor's -1 means the contact was never saved.
            if (ID < 0)
            {
                /// This is a new contact and the user has choosen to cancel.
                /// So we don't want to show the contact
                MessagingModel.Instance.PhoneBook.DeletePostFromPhoneBook(this);
            }

            // Editing ends even when the contact was just removed.
            IsEditing = false;
        }

        /// <summary>
        ///  Begins edit of the contact
        /// </summary>
        private void CommandEditPost()
        {
            // Edit mode is set first, then the edit begins. EditGroups is rebuilt last so the
            // group rows reflect current membership.
            IsEditing = true;
            BeginEdit();
            UpdateEditGroups();
        }
        /// <summary>
        /// Saves the changes or a newly created contact
        /// </summary>
        private void CommandSavePost()
        {
            // The 16-character limit applies only when saving to the SIM. A 17-character name
            // triggers the prompt, and 16 does not. Answering No skips the save and leaves
            // IsEditing unchanged.
            if (Name.Length > 16 && IsSavedOnSim) // Check if name is to long and try to save on sim
            {
                var result = MbmPresentation.UserMessage.Show(MbmPresentation.MbmMessage.MessagingMessage.MessageBoxSaveToSimNameText,
                                                        MbmPresentation.MbmMessage.MessagingMessage.MessageBoxSaveToSimNameHeader,
                                                        MbmMessageBoxButton.YesNo,
                                                        MbmMessageBoxImage.Warning);

                if (result == MbmDialogResult.Yes) // If user choosed to continue save the post
                {
                    // A failed save keeps the contact in edit mode so the values can be corrected.
                    // Only success leaves edit mode.
                    var success = MessagingModel.Instance.PhoneBook.SavePostToPhoneBook(this);

                    if (!success)
                    {
                        IsEditing = true;
                    }
                    else
                    {
                        IsEditing = false;
                    }
                }
            }
            else
            {
                // Same save and edit-mode handling as above, without the prompt.
                var success = MessagingModel.Instance.PhoneBook.SavePostToPhoneBook(this);

                if (!success)
                {
                    IsEditing = true;
                }
                else
                {
                    IsEditing = false;
                }
            }
        }

        /// <summary>
        /// Shows the grouplist instead of numberlist
        /// </summary>
        private void CommandShowGroups()
        {
            ShowGroups = true;
        }

        private void CommandSendSms()
        {
            MessagingModel.Instance.SendMessage.SendSMSToContact(this);
        }


        /// <summary>
        /// Commands are always executable for this object.
        /// </summary>
        protected override bool mCanExecute { get { return true; } }
        protected override void HandleCommandExecute(string message)
        {
            // Matching is exact and case-sensitive. Unknown messages are silently ignored.
            switch (message)
            {
                case "SendSms":
                    CommandSendSms();
                    break;
                case "ShowGroups":
                    CommandShowGroups();
                    break;
                case "SavePost":
                    CommandSavePost();
                    break;
                case "DeletePost":
                    CommandDeletePost();
                    break;
                case "CancelEditPost":
                    CommandCancelEditPost();
                    break;
                case "EditPost":
                    CommandEditPost();
                    break;

            }
        }
    }
}
