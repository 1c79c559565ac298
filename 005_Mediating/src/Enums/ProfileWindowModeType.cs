namespace Calvalin.Mbm.Enums
{
    /// <summary>
    /// Mode of the manage profile window: what it was opened for.
    /// </summary>
    public enum ProfileWindowModeType
    {
        NewProfile = 0,
        EditProfile = 1,
        CopyProfile = 2,
        InstallProfile = 3,
        UpgradeProfile = 4,

        // The profile is shown; it can be edited (a user profile) or copied (a pre-installed profile).
        ProfileEdit = 5,
        ProfileCopy = 6,

        NEW = NewProfile,
        EDIT = EditProfile,
        COPY = CopyProfile,
        Activated = ProfileCopy,
    }
}
