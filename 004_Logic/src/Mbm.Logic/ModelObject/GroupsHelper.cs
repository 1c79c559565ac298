/*
 * Holds one row of a contact's group list: the group name and reference, which of the contact's
 * four numbers are selected for that group, and which numbers the contact has.
 * PhoneBookPostObject.UpdateEditGroups fills one row per group from the matching ContactGroupPost
 * flags, while UpdateIsInGroups sets only Name.
 */
namespace Calvalin.Mbm.ModelObject
{
    public class GroupsHelper : ModelObjectBase
    {
        private bool m_mobile;
        private bool m_home;
        private bool m_work;
        private bool m_other;
        public string Name { get; set; }
        /// <summary>
        /// Unlike the setters in PhoneBookPostObject, these fire a change notification on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        public bool MobileNumberIsSelected
        {
            get { return m_mobile; }
            set
            {
                m_mobile = value;
                FirePropertyChanged("MobileNumberIsSelected");
            }
        }
        public bool HomeNumberIsSelected
        {
            get { return m_home; }
            set
            {
                m_home = value;
                FirePropertyChanged("HomeNumberIsSelected");
            }
        }
        public bool OtherNumberIsSelected
        {
            get { return m_other; }
            set
            {
                m_other = value;
                FirePropertyChanged("OtherNumberIsSelected");
            }
        }
        public bool WorkNumberIsSelected
        {
            get { return m_work; }
            set
            {
                m_work = value;
                FirePropertyChanged("WorkNumberIsSelected");
            }
        }

        /// <summary>
        /// True when the contact's matching number is non-empty; these raise no notification, so
        /// later changes to them are not announced.
        /// </summary>
        public bool MobileNumberStated { get; set; }
        public bool WorkNumberStated { get; set; }
        public bool HomeNumberStated { get; set; }
        public bool OtherNumberStated { get; set; }

        public Calvalin.Mbm.Customization.SMSCustomization Customization { get => MbmPresentation.Customization.Messaging; }
        /// <summary>
        /// Left null in rows built by UpdateIsInGroups.
        /// </summary>
        public ContactGroupObject ContactGroup { set; get; }

        public GroupsHelper() : base() { }

        protected override bool mCanExecute { get { return true; } }
        protected override void HandleCommandExecute(string message)
        {
            // No implementation
        }
    }
}
