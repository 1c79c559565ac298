/*
 * Links one phone-book contact to a group through PhoneBookPostID, with four flags choosing which
 * of its numbers the group uses; PhoneBookPostObject.UpdateEditGroups copies these flags into a
 * GroupsHelper row.
 */
namespace Calvalin.Mbm.ModelObject
{
    public class ContactGroupPost : ModelObjectBase
    {

        public PhoneBookPostObject Contact { set; get; }
        /// <summary>
        /// Matched against PhoneBookPostObject.ID; the flags are copied only when exactly one entry
        /// in a group has that ID.
        /// </summary>
        public int PhoneBookPostID { set; get; }
        public bool UseMobileNumber { set; get; }
        public bool UseHomeNumber { set; get; }
        public bool UseWorkNumber { set; get; }
        public bool UseOtherNumber { set; get; }

        /// <summary>
        /// Read through to shared presentation objects on each access, not stored here.
        /// </summary>
        public Message.SmsMessage Message { get => MbmPresentation.MbmMessage.MessagingMessage; }
        public Calvalin.Mbm.Customization.SMSCustomization Customization { get => MbmPresentation.Customization.Messaging; }

        public ContactGroupPost() : base() { }

        protected override bool mCanExecute { get { return true; } }
        protected override void HandleCommandExecute(string message)
        {
            // No implementation
        }
    }
}
