/*
 * Sort orders of the SMS list: by date or alphabetically, each ascending or descending.
 */
namespace Calvalin.Mbm.Enums
{
    /// <summary>
    /// Sort order of the SMS list.
    /// </summary>
    public enum SmsSortOrder
    {
        DateTimeAsc = 0,
        DateTimeDesc = 1,
        AlphabeticallyAsc = 2,
        AlphabeticallyDesc = 3,

        /// <summary>
        /// Aliases: each names one of the four values above, so it sorts alike.
        /// </summary>
        EarliestFirstMessage = DateTimeAsc,
        LatestFirstMessage = DateTimeDesc,
        NEW_FIRST = DateTimeDesc,
        NEWEST_FIRST = DateTimeDesc,
        EmailFromLatest = AlphabeticallyAsc,
        EmailFromOldest = AlphabeticallyDesc,
    }
}
