/*
 * Wraps one search hit, an SMS, contact or group held in Value, and orders hits for sorting.
 * CompareTo puts SMS messages first, then contacts, then groups; SMS messages compare by Status
 * and, for equal Status, newest first, while contacts and groups compare by Name.
 */
using System;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Messaging.Style;

namespace Calvalin.Mbm.ModelObject
{
    public class SearchResultObject : ModelObjectBase, IComparable<SearchResultObject>
    {
        public string Type { get; set; }
        public object Value { get; set; }
        public string ObjectType { get; set; }

        public SearchResultObject() : base() { }

        protected override bool mCanExecute { get { return true; } }
        protected override void HandleCommandExecute(string message)
        {
        }
        public SMSCustomization Customization { get => MbmPresentation.Customization.Messaging; }
        public MessagingStyle Style { get => MbmPresentation.MbmStyle.MessagingStyle; }

        #region IComparable<SearchResultObject> members

        /// <summary>
        /// Value and other.Value must not be null, since GetType is called on both.
        /// </summary>
        public int CompareTo(SearchResultObject other)
        {
            Type t = Value.GetType();
            Type o = other.Value.GetType();
            // Exact type checks, so a subclass of these types falls to the final return of 0.
            if (t == typeof(SMSObject))
            {
                if (o == typeof(SMSObject))
                {
                    if (((SMSObject)other.Value).Status == ((SMSObject)Value).Status)
                        return ((SMSObject)Value).DateTime.CompareTo(((SMSObject)other.Value).DateTime) * -1;

                    return ((SMSObject)Value).Status.CompareTo(((SMSObject)other.Value).Status);
                }
                return -1;
            }
            else if (t == typeof(PhoneBookPostObject))
            {
                if (o == typeof(PhoneBookPostObject))
                    return ((PhoneBookPostObject)Value).Name.CompareTo(((PhoneBookPostObject)other.Value).Name);
                else if (o == typeof(SMSObject))
                    return 1;
                // A contact compared with any non-SMS, non-contact value, such as a group, sorts
                // before it.
                return -1;
            }
            else if (t == typeof(ContactGroupObject))
            {
                if (o == typeof(ContactGroupObject))
                    return ((ContactGroupObject)Value).Name.CompareTo(((ContactGroupObject)other.Value).Name);
                return 1;
            }
            // Values of any other type compare equal to everything, so their place in a sort is
            // not fixed.
            return 0;
        }

        #endregion
    }
}
