/*
 * Message attachment kind: None (0) or vCard (1).
 */
namespace Calvalin.MBM
{
    public enum SMSAttachment
    {
        None, 
        vCard
    }
}
