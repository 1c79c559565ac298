namespace Calvalin.Mbm.Enums
{
    /// <summary>
    /// Customization a message table is created for.
    /// </summary>
    public enum Customizations
    {
        Default = 0,

        DEFAULT = Default,
        Standard = Default,
        UnknownCustomization = Default,
    }
}
