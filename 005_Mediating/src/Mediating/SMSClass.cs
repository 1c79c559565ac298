/*
 * Four message classes numbered 0 to 3, with Screen first.
 */
namespace Calvalin.MBM
{
    public enum SMSClass
    {
        Screen,
        Module,
        SIM,
        Four
    }
}
