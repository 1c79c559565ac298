namespace Calvalin.Mbm.Presentation.Utility
{
    /// <summary>
    /// How a text that does not fit is shown.
    /// </summary>
    public enum TruncationHandling
    {
        None,
        Ellipsis
    }
}
