/*
 * Exposes two SMS helpers. Each is built on the first read of its property and then kept, so every
 * later read returns the same instance.
 */
namespace Calvalin.Mbm.Messaging
{
    /// <summary>
    /// SMS helpers of the framework (MbmFramework.Messaging).
    /// </summary>
    public class MbmMessaging
    {
        private VCardHelper mVCard = null;
        private SmsCodingHelper mCoding = null;

        /// <summary>
        /// Internal, so only code in this assembly creates the object.
        /// </summary>
        internal MbmMessaging() { }

        public VCardHelper VCard
        {
            get
            {
                if (mVCard == null)
                {
                    mVCard = new VCardHelper();
                }
                return mVCard;
            }
        }

        public SmsCodingHelper Coding
        {
            get
            {
                if (mCoding == null)
                {
                    mCoding = new SmsCodingHelper();
                }
                return mCoding;
            }
        }
    }
}
