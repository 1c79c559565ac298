/*
 * Holds a received SMS record (number, text, id) and delegates that pass text-box text or a
 * concatenation index.
 */
namespace Calvalin.Mbm.Model
{
    internal struct SMSReceivedObject
    {
        public string phoneNumber;
        public string message;
        public int id;
    }

    public delegate void SmsMessageTextBoxUpdateDelegate(string text);
    public delegate void SmsContactTextBoxUpdateDelegate(string text);
    public delegate void SmsMaxConcatDelegate(int index);
}
