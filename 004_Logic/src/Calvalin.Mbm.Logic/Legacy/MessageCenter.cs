using System;
using System.Collections.Generic;

namespace Calvalin.Mbm.Legacy
{
    /// <summary>
    /// The message store of the older Norvira Wireless Manager (WM5), read once with the BinaryFormatter
    /// (MessageStoreComponent.ImportDataFromWm5 maps the WM5 type names onto this class).
    /// </summary>
    [Serializable]
    public class MessageCenter
    {
        private List<TextMessage> mReceivedList;
        private List<TextMessage> mOutboxList;
        private List<TextMessage> mSentList;

        public List<TextMessage> ReceivedList
        {
            get { return mReceivedList; }
        }

        public List<TextMessage> OutboxList
        {
            get { return mOutboxList; }
        }

        public List<TextMessage> SentList
        {
            get { return mSentList; }
        }
    }
}
