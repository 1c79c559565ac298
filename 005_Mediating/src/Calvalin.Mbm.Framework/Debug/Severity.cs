/*
 * Numbers the severities of a debug message, each a distinct power of two, from Verbose (1) up to
 * Critical (64).
 */
namespace Calvalin.Mbm.Debug
{
    /// <summary>
    /// Severity of a debug message, as the MBMDebug system (DbgPrintf) and DbgEvent.Parse number them.
    /// </summary>
    public enum Severity
    {
        Verbose = 1,
        Memory = 2,
        At = 4,
        Info = 8,
        Warning = 16,
        Error = 32,
        Critical = 64,

        /// <summary>
        /// The names from here on are aliases with the value of a member above, so for example WARN
        /// and SEVERITY_WARNING both equal Warning (16).
        /// </summary>
        VERBOSE = Verbose,
        Trace = Verbose,
        DEBUG = Verbose,
        Debug = Verbose,
        DebugThrough = Verbose,
        DIAGNOSTIC = Verbose,
        SEVERITY_DEBUG = Verbose,
        XP_Debuggs = Verbose,
        MUI_Debuggs = Verbose,
        AT = At,
        INFO = Info,
        INFORMATION = Info,
        INFORMATIONAL = Info,
        NORMAL = Info,
        NOTIFICATION = Info,
        HIPHOP = Info,
        SEVERITY_INFO = Info,
        WARNING = Warning,
        WARN = Warning,
        SEVERITY_WARNING = Warning,
        ERROR = Error,
        Fault = Error,
        SEVERITY_ERROR = Error,
        MUI_DebugErrors = Error,
        INTERRUPT = Critical,
        SEVERITY_EMERGENCY = Critical,
    }
}
