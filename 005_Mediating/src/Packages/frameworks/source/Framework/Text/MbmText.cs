/*
 * Groups the text helpers behind one object. Each helper is created on first read and can be
 * replaced through its setter; assigning null makes the next read create a new default instance.
 * The helpers' constructors are internal, so code outside this assembly reaches them through this
 * object, which MbmFramework.Text supplies.
 */
using System;

namespace Calvalin.Mbm.Text
{
    public class MbmText
    {
        private StringHelper mString = null;
        private PhoneNumberValidator mPhoneNumberValidator = null;
        private MbmRegularExpressions mRegularExpressions = null;

        internal MbmText() { }

        public StringHelper String
        {
            get
            {
                if (mString == null)
                {
                    mString = new StringHelper();
                }
                return mString;
            }
            set { mString = value; }
        }

        public PhoneNumberValidator PhoneNumberValidator
        {
            get
            {
                if (mPhoneNumberValidator == null)
                {
                    mPhoneNumberValidator = new PhoneNumberValidator();
                }
                return mPhoneNumberValidator;
            }
            set { mPhoneNumberValidator = value; }
        }

        public MbmRegularExpressions RegularExpressions
        {
            get
            {
                if (mRegularExpressions == null)
                {
                    mRegularExpressions = new MbmRegularExpressions();
                }
                return mRegularExpressions;
            }
            set { mRegularExpressions = value; }
        }
    }
}
