namespace Calvalin.Mbm.MbmSystem
{
    /// <summary>
    /// The processes of the product and the ones it works beside (see ProcessManager).
    /// </summary>
    public enum MbmProcesses
    {
        Unknown = 0,
        Modem,
        SMS,
        GPS,
        Master,
        MBM,

        /// <summary>
        /// These aliases share the values of SMS, Modem and MBM, so they compare equal to them and
        /// cannot be told apart.
        /// </summary>
        SmsUtility = SMS,
        SmsReceived = SMS,
        MbmMessage = Modem,
        MbmService = Modem,
        MBMMONITOR = MBM,
    }
}
