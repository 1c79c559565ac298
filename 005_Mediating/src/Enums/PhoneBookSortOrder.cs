namespace Calvalin.Mbm.Enums
{
    /// <summary>
    /// Sort order of the phone book.
    /// </summary>
    public enum PhoneBookSortOrder
    {
        Alphabetic = 0,
        Reverse = 1,
    }
}
