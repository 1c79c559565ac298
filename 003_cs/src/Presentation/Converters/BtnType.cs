/*
 * Enumerates button kinds whose values count up from zero in declared order.
 */
namespace Calvalin.Mbm.Converters
{
    internal enum BtnType
    {
        Edit,
        Resend,
        Reply,
        Forward,
        Send,
        AddContact,
        AddVcard,
        Recover,
        Delete,
        SaveToSim,
        DeleteAll,
        /// <summary>
        /// RecoverAll is the last member, with value 11.
        /// </summary>
        RecoverAll
    }
}
