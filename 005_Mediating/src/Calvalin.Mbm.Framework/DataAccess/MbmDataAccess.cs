using Calvalin.Mbm.Settings;

namespace Calvalin.Mbm.DataAccess
{
    /// <summary>
    /// Data files of the framework (MbmFramework.Data).
    /// </summary>
    public class MbmDataAccess
    {
        private WMConfigurationXmlDataSource mModemData = null;

        internal MbmDataAccess() { }

        /// <summary>
        /// The Wireless Manager configuration file (last MCC and MNC, language).
        /// </summary>
        public WMConfigurationXmlDataSource ModemData
        {
            get
            {
                if (mModemData == null)
                {
                    mModemData = new WMConfigurationXmlDataSource();
                }
                return mModemData;
            }
        }
    }
}
