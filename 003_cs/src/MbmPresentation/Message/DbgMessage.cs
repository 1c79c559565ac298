/*
 * Returns a fixed, unlocalized title for the debug viewer; no resources are read.
 */
namespace Calvalin.Mbm.Message
{
    using System.Resources;

    using Calvalin.Mbm.Enums;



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
