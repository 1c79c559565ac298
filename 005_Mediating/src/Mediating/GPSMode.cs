/*
 * GPS operating modes numbered 0 to 4, with many alias names mapped onto them.
 */
namespace Calvalin.MBM
{
    public enum GPSMode
    {
        Disabled = 0,
        Standalone = 1,
        LTO,
        Supl,
        Pgps,
        T_GPS_OFF = Disabled,
        Off = Disabled,
        None = Disabled,
        /// <summary>
        /// Unknown equals Disabled, so an unknown mode cannot be told apart from an off one.
        /// </summary>
        Unknown = Disabled,
        T_GPS_STANDALONE = Standalone,
        Autonomous = Standalone,
        StandAloneOnly = Standalone,
        StandAloneFirst = Standalone,
        T_GPS_LTO = LTO,
        AGPS_LTO = LTO,
        Assisted = LTO,
        T_GPS_SUPL = Supl,
        SUPL = Supl,
        MsBased = Supl,
        MsAssisted = Supl,
        T_GPS_PGPS = Pgps,
        PGPS = Pgps,
        TIME_ACCURACY = Pgps,
        Combined = Pgps,
    }
}
