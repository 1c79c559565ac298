/*
 * Holds three fixed pattern strings and returns one for each RegExpressionSelection value; callers
 * build the Regex themselves.
 */
namespace Calvalin.Mbm.Text
{
    public class MbmRegularExpressions
    {
        /// <summary>
        /// Matches an optional leading plus, then any mix of digits, '#' and '*', and also the
        /// empty string. For example, "+12#*" matches, while "1+2" and "12 3" do not.
        /// </summary>
        const string cPhoneNumberRegexStr = @"^([\+]?([0-9]|(\#)|(\*))*)$";
        const string cNumbers = @"^[0-9]*$";
        /// <summary>
        /// Only requires a first character that is not whitespace; the rest of the name is not
        /// checked.
        /// </summary>
        const string cPhoneBookContactName = @"^\S";

        internal MbmRegularExpressions() { }

        public string PhoneNumber
        {
            get { return GetSelectedRegularExpression(RegExpressionSelection.PhoneNumber); }
        }

        public string Numbers
        {
            get { return GetSelectedRegularExpression(RegExpressionSelection.Number); }
        }


        public string PhoneBookContactName
        {
            get { return GetSelectedRegularExpression(RegExpressionSelection.ContactName); }
        }


        /// <summary>
        /// A selection other than the three handled returns an empty string, and an empty pattern
        /// matches every input.
        /// </summary>
        public string GetSelectedRegularExpression(RegExpressionSelection selctedRegEx)
        {
            string regularExpression = "";
            if (selctedRegEx == RegExpressionSelection.Number)
            {
                regularExpression = cNumbers;
            }
            else if (selctedRegEx == RegExpressionSelection.PhoneNumber)
            {
                regularExpression = cPhoneNumberRegexStr;
            }
            else if (selctedRegEx == RegExpressionSelection.ContactName)
            {
                regularExpression = cPhoneBookContactName;
            }

            return regularExpression;
        }
    }
}
