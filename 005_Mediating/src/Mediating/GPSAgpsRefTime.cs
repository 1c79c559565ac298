/*
 * Assisted-GPS status codes: OK is 0, failures count up from 1 to LtoModuleFailure at 10, and
 * PgpsModuleFailure jumps to 100; the remaining members are aliases.
 */
namespace Calvalin.MBM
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
        /// <summary>
        /// Values 11 to 99 have no name, so casting such an integer yields an unnamed status.
        /// </summary>
        PgpsModuleFailure = 100,
        /// <summary>
        /// Aliases share their target's value, so a switch cannot list both names and ToString may
        /// return either.
        /// </summary>
        Unknow = Unknown,
        T_GPS_AGPS_STATUS_OFF = OK,
        T_GPS_AGPS_STATUS_SUC_FAIL_DENIED_BUSY = SuplInternalFailure,
        T_GPS_AGPS_STATUS_SUC_FAIL_DENIED_MEMALLOC = SuplConnectionFailure,
        T_GPS_AGPS_STATUS_SUC_FAIL_MCS_FIN_TIMEOUT = SuplCommunicationFailure,
        T_GPS_AGPS_STATUS_SUC_FAIL_MSD_MCS_FIN_TIMEOUT = SuplTlsFailure,
        T_GPS_AGPS_STATUS_SUC_FAIL_MSD_MCS_FIN_FAILURE = SuplCertFailure,
        T_GPS_AGPS_STATUS_SUC_FAIL_SI_ERROR = SuplProtocolFailure,
        T_GPS_AGPS_STATUS_SUC_FAIL_MSD_STATUS_ERR = SuplPositionFailure,
        T_GPS_AGPS_STATUS_SUC_FAIL_MAL_UT_APP_AUTHEN = LtoInternalFailure,
        T_GPS_AGPS_STATUS_SUC_FAIL_MAL_LCS_CLIENT_X = LtoInternetFailure,
        T_GPS_AGPS_STATUS_SUC_FAIL_MAL_MCS_POS_X = LtoModuleFailure,
        T_GPS_AGPS_STATUS_SUC_FAIL_INTERNAL_LTO_TIMEOUT = PgpsModuleFailure,
    }
}
