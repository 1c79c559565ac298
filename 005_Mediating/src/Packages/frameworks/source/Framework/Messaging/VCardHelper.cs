/*
 * Recognizes vCard texts and reads a contact's name and phone numbers from them. IsVCard checks
 * only for the begin marker and a later end marker. ParseVCard reads every line that has a colon
 * and checks neither marker.
 */
using System;

namespace Calvalin.Mbm.Messaging
{
    /// <summary>
    /// Recognizes and reads vCards (BEGIN:VCARD ... END:VCARD) in SMS texts.
    /// </summary>
    public class VCardHelper
    {
        private const string VCARD_BEGIN = "BEGIN:VCARD";
        private const string VCARD_END = "END:VCARD";

        internal VCardHelper() { }

        /// <summary>
        /// True if the text is a vCard.
        /// </summary>
        public bool IsVCard(string text)
        {
            if (text == null)
            {
                return false;
            }

            // Trimming lets surrounding whitespace pass. The end marker must come after index 0,
            // so a text without END:VCARD fails.
            string trimmed = text.Trim();
            return trimmed.StartsWith(VCARD_BEGIN, StringComparison.OrdinalIgnoreCase)
                && trimmed.IndexOf(VCARD_END, StringComparison.OrdinalIgnoreCase) > 0;
        }

        /// <summary>
        /// Reads the name (FN, else N) and the phone numbers (TEL;CELL, TEL;HOME, TEL;WORK, other TEL)
        /// of a vCard. isValid tells if it has a name or a number.
        /// </summary>
        public VCard ParseVCard(string text, ref bool isValid)
        {
            VCard vCard = new VCard
            {
                Name = string.Empty,
                MobileNumber = string.Empty,
                HomeNumber = string.Empty,
                WorkNumber = string.Empty,
                OtherNumber = string.Empty
            };
            string structuredName = string.Empty;

            // CRLF, lone CR and LF endings all become LF before splitting.
            string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            foreach (string rawLine in lines)
            {
                string line = rawLine.Trim();
                int colon = line.IndexOf(':');
                // Lines with no colon, or with one at the start, hold no property.
                if (colon <= 0)
                {
                    continue;
                }

                // The name and its parameters are upper-cased, so "tel;cell" matches. The value
                // keeps its case and all the text after the first colon.
                string[] property = line.Substring(0, colon).ToUpperInvariant().Split(';');
                string value = line.Substring(colon + 1).Trim();

                switch (property[0])
                {
                    case "FN":
                        vCard.Name = value;
                        break;

                    case "N":
                        // N:Family;Given;Additional;Prefix;Suffix
                        string[] parts = value.Split(';');
                        string given = parts.Length > 1 ? parts[1].Trim() : string.Empty;
                        // Example: "N:Doe;John;;;" gives "John Doe". Without a given part, only
                        // "Doe" remains.
                        structuredName = (given + " " + parts[0].Trim()).Trim();
                        break;

                    case "TEL":
                        // The parameters are searched as one joined string, so CELL beats HOME and
                        // WORK when several are listed. A later line of a matched type overwrites
                        // the earlier one, but only the first untyped TEL is kept.
                        string types = string.Join(";", property);
                        if (types.Contains("CELL"))
                        {
                            vCard.MobileNumber = value;
                        }
                        else if (types.Contains("HOME"))
                        {
                            vCard.HomeNumber = value;
                        }
                        else if (types.Contains("WORK"))
                        {
                            vCard.WorkNumber = value;
                        }
                        else if (vCard.OtherNumber.Length == 0)
                        {
                            vCard.OtherNumber = value;
                        }
                        break;
                }
            }

            // A non-empty FN wins, and the name built from N is used only otherwise.
            if (vCard.Name.Length == 0)
            {
                vCard.Name = structuredName;
            }

            isValid = vCard.Name.Length > 0 || vCard.MobileNumber.Length > 0 || vCard.HomeNumber.Length > 0
                || vCard.WorkNumber.Length > 0 || vCard.OtherNumber.Length > 0;
            return vCard;
        }
    }
}
