// Stand-in for HP's CASL library (namespace hpCasl, HP's own .NET assembly, not part of this source): its
// return codes, event types, event arguments and exception, as far as HpCaslComponent uses them.

using System;

namespace hpCasl
{
    public enum enReturnCode
    {
        CASL_OK = 0,
        CASL_WIRELESS_E_CMD_FAILED = 1,
    }

    public enum enEventType
    {
        CASL_EVENT_TYPE_CONSTANT = 0,
    }

    public delegate void CaslEventHandler(object sender, CaslEventArgs e);

    public class CaslEventArgs : EventArgs
    {
        public object data;

        public CaslEventArgs(object data)
        {
            this.data = data;
        }

        public override string ToString()
        {
            return data == null ? string.Empty : data.ToString();
        }
    }

    public class CaslException : Exception
    {
        public enReturnCode eRetCode;

        public CaslException(enReturnCode retCode)
            : base(retCode.ToString())
        {
            eRetCode = retCode;
        }
    }
}
