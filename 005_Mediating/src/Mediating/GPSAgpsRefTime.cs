namespace Calvalin.Mbm.Modem.Definitions
{
    public enum GPSAgpsStatus
    {
        Unknown = -1,
        OK, 
        SuplInternalFailure,
        SuplConnectionFailure,
        SuplCommunicationFailure,
        SuplTlsFailure,
        SuplCertFailure,
        SuplProtocolFailure,
        SuplPositionFailure,
        LtoInternalFailure, 
        LtoInternetFailure,
        LtoModuleFailure,
        PgpsModuleFailure = 100,
    }
}
