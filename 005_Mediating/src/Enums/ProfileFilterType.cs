namespace Calvalin.Mbm.Enums
{
    /// <summary>
    /// Filter of the profile list, in the order of the filter combo box.
    /// </summary>
    public enum ProfileFilterType
    {
        ALL = 0,
        PREINSTALLED = 1,
        USERCREATED = 2,
        MULTIPLE = 3,
        COUNTRY = 4,
    }
}
