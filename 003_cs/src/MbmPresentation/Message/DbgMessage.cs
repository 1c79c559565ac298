namespace Calvalin.Mbm.Message
{
    using System.Resources;

    using Calvalin.Mbm.Enums;

    using MbmFramework.Data;
    using MbmFramework.Log;


    public class DbgMessage
    {
        public string ApplicationTitle
        {
            get
            {
                return "MbmDbgView";
            }
        }
    }
}
