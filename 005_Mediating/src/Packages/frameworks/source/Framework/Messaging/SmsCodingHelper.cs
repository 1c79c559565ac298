namespace Calvalin.Mbm.Messaging
{
    /// <summary>
    /// SMS coding helper of the framework (MbmFramework.Messaging.Coding). SMSObject holds one;
    /// no member of it is called.
    /// </summary>
    public class SmsCodingHelper
    {
    }
}
