namespace Calvalin.Mbm.Messaging
{
    /// <summary>
    /// Length rules of the GSM 7-bit default alphabet (3GPP TS 23.038): which texts can be sent
    /// 7-bit coded and how many message parts and septets they take.
    /// </summary>
    public static class EncodedBytes
    {
        private const int FIRST_MESSAGE_SEPTETS = 160;
        private const int SECOND_MESSAGE_SEPTETS = 146;
        private const int OTHER_MESSAGE_SEPTETS = 153;

        private const string DEFAULT_ALPHABET =
            "@\u00a3$\u00a5\u00e8\u00e9\u00f9\u00ec\u00f2\u00c7\n\u00d8\u00f8\r\u00c5\u00e5" +
            "\u0394_\u03a6\u0393\u039b\u03a9\u03a0\u03a8\u03a3\u0398\u039e\u00c6\u00e6\u00df\u00c9" +
            " !\"#\u00a4%&'()*+,-./0123456789:;<=>?" +
            "\u00a1ABCDEFGHIJKLMNOPQRSTUVWXYZ\u00c4\u00d6\u00d1\u00dc\u00a7" +
            "\u00bfabcdefghijklmnopqrstuvwxyz\u00e4\u00f6\u00f1\u00fc\u00e0";

        private const string EXTENSION_TABLE = "\f^{}\\[~]|\u20ac";

        /// <summary>
        /// True when every character of the text is in the GSM 7-bit default alphabet or its extension table.
        /// </summary>
        public static bool Is7BitEncodable(string text)
        {
            foreach (char c in text)
            {
                if (DEFAULT_ALPHABET.IndexOf(c) < 0 && EXTENSION_TABLE.IndexOf(c) < 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Number of message parts the 7-bit coded text takes, the septets written in its last part and
        /// the septets left in that part (an extension character takes two septets).
        /// </summary>
        public static void Calculate7BitSpace(string text, out int nbrOfMessages, out int charsWritten, out int charsLeft)
        {
            int septets = 0;
            foreach (char c in text)
            {
                septets += (EXTENSION_TABLE.IndexOf(c) < 0) ? 1 : 2;
            }

            if (septets <= FIRST_MESSAGE_SEPTETS)
            {
                nbrOfMessages = 1;
                charsWritten = septets;
                charsLeft = FIRST_MESSAGE_SEPTETS - septets;
            }
            else if (septets <= FIRST_MESSAGE_SEPTETS + SECOND_MESSAGE_SEPTETS)
            {
                nbrOfMessages = 2;
                charsWritten = septets - FIRST_MESSAGE_SEPTETS;
                charsLeft = SECOND_MESSAGE_SEPTETS - charsWritten;
            }
            else
            {
                int rest = septets - FIRST_MESSAGE_SEPTETS - SECOND_MESSAGE_SEPTETS;
                nbrOfMessages = ((rest - 1) / OTHER_MESSAGE_SEPTETS) + 3;
                charsWritten = rest - OTHER_MESSAGE_SEPTETS * (nbrOfMessages - 3);
                charsLeft = OTHER_MESSAGE_SEPTETS - charsWritten;
            }
        }
    }
}
