/*
 * Declares SMS editing. It raises an event that carries new text-box content through
 * SmsMessageTextBoxUpdateDelegate, counts the characters in the first message, and offers two
 * overloads that fit content to the maximum concatenation.
 */
using Calvalin.Mbm.DataAccess.Interface;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Framework;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.ModelComponent
{
    public interface IEditMessageComponent : IModelComponent
    {
        event Model.SmsMessageTextBoxUpdateDelegate SmsMessageTextBoxUpdate;
        int NbrOfCharsInFirstMessage();
        SMSObject SmsContentAdaptedToMaxConcat(SMSObject smsToEdit);
        string SmsContentAdaptedToMaxConcat(SMSObject lastMessage, string newMessage);
    }
}
