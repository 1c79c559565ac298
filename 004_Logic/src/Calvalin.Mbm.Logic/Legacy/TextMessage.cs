using System;

namespace Calvalin.Mbm.Legacy
{
    /// <summary>
    /// One SMS of the older Norvira Wireless Manager (WM5) message store (see MessageCenter).
    /// </summary>
    [Serializable]
    public class TextMessage
    {
        private string mAddress;
        private DateTime mDateTime;
        private string mText;

        public string Address
        {
            get { return mAddress; }
        }

        public DateTime DateTime
        {
            get { return mDateTime; }
        }

        public string Text
        {
            get { return mText; }
        }
    }
}
