/*
 * Delivery outcomes numbered 0 to 3; only Ok has an alias.
 */
namespace Calvalin.MBM
{
    public enum SMSDeliveryStatus
    {
        Ok,
        TemporaryErrorIsRetrying,
        PermanemtError,
        TemporaryErrorIsNotRetrying,
        SMS_DELIVERY_SUCCESSFUL = Ok,
    }
}
