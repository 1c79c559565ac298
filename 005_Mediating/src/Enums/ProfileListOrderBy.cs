namespace Calvalin.Mbm.Enums
{
    /// <summary>
    /// Order of the profile list.
    /// </summary>
    public enum ProfileListOrderBy
    {
        ByUserDefined = 0,
        ByProfileName = 1,

        ProfileName = ByProfileName,
    }
}
