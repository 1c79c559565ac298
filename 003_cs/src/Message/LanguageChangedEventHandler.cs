namespace Calvalin.Mbm.Message
{
    /// <summary>
    /// Defines the event method signature.
    /// </summary>
    public delegate void LanguageChangedEventHandler();
}
