using System.Text.RegularExpressions;

namespace Calvalin.Mbm.Text
{
    public class PhoneNumberValidator
    {
        /// <summary>
        /// "   *+1234  #*+#  *   " will pass as a phone number.
        /// </summary>
        public string PhoneNumberRegexStr
        {
            get { return @"^(\s*[\+]?\s*(\s|[0-9]|(\#)|(\*))*)$"; }
        }

        internal PhoneNumberValidator() { }

        /// <summary>
        /// Return false if character not allowed.
        /// </summary>
        public bool AllowedPhoneNumberCharacter(string number)
        {
            // Whitespace may appear anywhere, but a single plus is allowed only before the first
            // digit, # or *. An empty string passes, and null makes IsMatch throw.
            bool regexSuccess = true;
            Regex rgx = new Regex(PhoneNumberRegexStr);

            if (rgx.IsMatch(number) == false)
            {
                regexSuccess = false;
            }
            return regexSuccess;
        }
    }
}
