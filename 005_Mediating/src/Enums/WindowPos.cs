namespace Calvalin.Mbm.Enums
{
    /// <summary>
    /// Screen edge the task bar stands at.
    /// </summary>
    public enum WindowPos
    {
        Left = 0,
        Top = 1,
        Right = 2,
        Bottom = 3,
    }
}
