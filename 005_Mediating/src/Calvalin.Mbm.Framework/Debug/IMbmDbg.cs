using System;

namespace Calvalin.Mbm.Debug
{
    /// <summary>
    /// Logging and debugging services of the framework (MbmFramework.Debug).
    /// </summary>
    public interface IMbmDbg
    {
        void Log(Severity severity, string messageFormat, params object[] messageParameters);

        void LogToDebug(string messageFormat, params object[] messageParameters);

        void LogException(Exception ex, string messageFormat, params object[] messageParameters);
    }
}
