using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using Calvalin.Mbm.Native;

namespace Calvalin.Mbm.Debug
{
    /// <summary>
    /// Class with methods used for logging and aiding customers with debugging. The MBMDebug dll is one such example. 
    /// It can be received from R&D and will allow logging to a GUI called MBMDebugger.
    ///       
    /// It will first look for the MBMDebug dll in the ApplicationPath.
    /// If it is not found there it will fall back on the WMCorePath registry directory (Mbm/WMCore.exe). This is useful if the application wants to
    /// avoid conflicts due to differently-named MBMDebug dlls; by placing the application-specific dll in its own directory that application will always use that dll.
    /// If the application does not include a dll it will use the version located in the Mbm/WMCore.exe directory.
    /// </summary>
    class MbmDbg : IMbmDbg
    {
        private const string ExceptionTextSeparator = "*********************************************";
        /// <summary>
        /// This cache is static and resolved once, so a DLL placed in ApplicationPath later is not
        /// picked up.
        /// </summary>
        private static string chachedMbmDbgDllPath = null;
        private Calvalin.Mbm.Native.DbgPrintf cashedMethodPointer;
        private object lockObject = new object();

        /// <summary>
        /// Null means the registry has not been read yet.
        /// </summary>
        private bool? mIsDbgLogsEnabled = null;

        /// <summary>
        /// MBM and client debugging
        /// </summary>
        public void Log(Severity severity, string messageFormat, params object[] messageParameters)
        {
            // The check runs before formatting, so disabled logging costs no String.Format.
            if(IsDbgLogsEnabled == false)
                return;

            LogToMbmDbgSystem(severity, GetFormattedMessage(messageFormat, messageParameters));
        }
        /// <summary>
        /// MBM and client debugging
        /// </summary>
        public void Log(string function, Severity severity, string messageFormat, params object[] messageParameters)
        {
      
            if (IsDbgLogsEnabled == false)
                return;

            LogToMbmDbgSystem(severity, function, GetFormattedMessage(messageFormat, messageParameters));
        }
       
        /// <summary>
        /// Client debugging (in Visual Studio Output)
        /// </summary>
        public void LogToDebug(string messageFormat, params object[] messageParameters)
        {
            // LogToDebug and LogToTrace ignore IsDbgLogsEnabled and always write.
            string str = DateTime.Now + " " + GetFormattedMessage(messageFormat, messageParameters);
            System.Diagnostics.Debug.WriteLine(str);
        }
        /// <summary>
        /// Client debugging
        /// </summary>
        public void LogToTrace(string messageFormat, params object[] messageParameters)
        {
            string str = DateTime.Now + " " + GetFormattedMessage(messageFormat, messageParameters);
            Trace.WriteLine(str);
        }

        /// <summary>
        /// Log an exception
        /// </summary>
        public void LogException(Exception ex, string messageFormat, params object[] messageParameters)
        {
           
            if (IsDbgLogsEnabled == false)
                return;

            string exceptionInfo = GetExceptionInfo(ex);
       
            if (messageFormat != null)
            {
                // The exception text becomes part of the format string, so any brace in it goes
                // through String.Format. If formatting fails, the fallback text from
                // GetFormattedMessage is logged instead.
                exceptionInfo = messageFormat + System.Environment.NewLine + exceptionInfo;
            }

            string message = GetFormattedMessage(exceptionInfo, messageParameters);
            LogToMbmDbgSystem(Severity.Error, message);
        }
        /// <summary>
        /// Log a critical exception
        /// </summary>
        public void LogCrash(Exception ex)
        {
     
            if (IsDbgLogsEnabled == false)
                return;

            string message = "Crash" + System.Environment.NewLine + GetExceptionInfo(ex);
            LogToMbmDbgSystem(Severity.Critical, message);

            // Ticks makes each dump file name distinct. The dump is written only when logging is
            // enabled, because of the early return above.
            string fileName = MbmFramework.FileSystem.UserDataPath + "CrashDump-" + DateTime.Now.Ticks + ".txt";
            MbmFramework.FileSystem.SaveTextFile(fileName, message);
        }
        /// <summary>
        /// Flag if logging of debug messages are enabled in registry.
        /// </summary>
        private bool IsDbgLogsEnabled
        {
            get
            {
                lock (lockObject)
                {
                    if (mIsDbgLogsEnabled == null)
                    {
                        try
                        {
                            // Any nonzero registry value enables logging. Failing to read it
                            // disables logging.
                            mIsDbgLogsEnabled = MbmFramework.Registry.MbmDbgLogEnabled != 0;
                        }
                        catch
                        {
                            mIsDbgLogsEnabled = false;
                        }
                    }

                    // The value is cached for the life of the instance, so registry changes after
                    // the first read have no effect.
                    return mIsDbgLogsEnabled.Value;
                }
            }
            set
            {
                // DbgPrintF sets this to false when the DLL is missing, which stops every later
                // Log call on this instance.
                mIsDbgLogsEnabled = value;
            }
        }


        private static string MbmDbgDllPath
        {
            get 
            {
                if (chachedMbmDbgDllPath == null)
                {                
                    // cache the local path
                    chachedMbmDbgDllPath = MbmFramework.FileSystem.ApplicationPath + "MBMDebug.dll";                
                    // The fallback path is cached even if no file exists there. DbgPrintF checks
                    // existence before each use.
                    if (!File.Exists(chachedMbmDbgDllPath))                
                    {                
                        //fallback on the core path
                        chachedMbmDbgDllPath = MbmFramework.Registry.WMCorePath + "MBMDebug.dll";                
                    }            
                }
                return chachedMbmDbgDllPath;
            }
        }

        /// <summary>
        /// Format a message according to the message format specification.
        /// If there is a format error, the string message format and the
        /// parameters will be concatenated with one space as a separator.
        /// </summary>
        private string GetFormattedMessage(string messageFormat, params object[] messageParameters)
        {
            string message;

            try
            {
                // A null format or a mismatched item count throws here. For example, "{0} of {1}"
                // with the single parameter 5 logs "Failed to format message: '{0} of {1}' with
                // messages parameters: 5. - Error: ...".
                message = String.Format(messageFormat, messageParameters);
            }
            catch (Exception ex)
            {
                message = "Failed to format message: '" + messageFormat + "' with messages parameters: ";

                string mpars = "";
                if (messageParameters != null)
                {
                    foreach (object par in messageParameters)
                    {
                        if (mpars.Length > 0)
                            mpars += ", ";
                        mpars += par != null ? par.ToString() : "[null]";
                    }
                }
                message += mpars + ". - Error: " + ex.Message;
            }

            return message;
        }

        private string GetExceptionInfo(Exception exception)
        {
            StringBuilder exceptionTextBuilder = new StringBuilder();

            if (exception == null)
            {
                // A null exception produces placeholder text instead of throwing.
                exceptionTextBuilder.AppendFormat("{0}{0}No Exception object has been provided.{0}", Environment.NewLine);
            }
            else
            {
                Exception innerExcep = exception;
                // Numbers the chain: the outer exception is 1, its inner exception 2, and so on.
                int scopeCounter = 1;
                while (innerExcep != null)
                {
                    // Generate text for Exception
                    exceptionTextBuilder.AppendFormat("{0}{0}{1}) Exception Information{0}{2}",
                                                                 Environment.NewLine,
                                                                 scopeCounter.ToString(),
                                                                 ExceptionTextSeparator);

                    // exception type
                    exceptionTextBuilder.AppendFormat("{0}Exception Type: {1}", Environment.NewLine, innerExcep.GetType().FullName);

                    // Get properties on the exception object using reflection
                    PropertyInfo[] properties = innerExcep.GetType().GetProperties();
                    foreach (PropertyInfo property in properties)
                    {
                        try
                        {
                            // Don't print inner exception (will be done anyway) and stack trace (will be printed anyway)
                            if (property.Name != "InnerException" && property.Name != "StackTrace")
                            {
                                // Try to get value unless it is NULL
                                if (property.GetValue(innerExcep, null) == null)
                                {
                                    exceptionTextBuilder.AppendFormat("{0}{1}: NULL", Environment.NewLine, property.Name);
                                }
                                else if (property.Name == "AdditionalInformation")
                                {
                                    // Special handling of NameValueCollection to display key-value pairs
                                    if (property.GetValue(innerExcep, null) != null)
                                    {
                                        // If AdditionalInformation is not a NameValueCollection,
                                        // the cast throws and the catch below records it as a
                                        // failed retrieval.
                                        NameValueCollection namedVals = (NameValueCollection)property.GetValue(innerExcep, null);
                                        if (namedVals.Count > 0)
                                        {
                                            exceptionTextBuilder.AppendFormat("{0}AdditionalInformation:", Environment.NewLine);

                                            for (int j = 0; j < namedVals.Count; j++)
                                            {
                                                exceptionTextBuilder.AppendFormat("{0}{1}: {2}", Environment.NewLine, namedVals.GetKey(j), namedVals[j]);
                                            }
                                        }
                                    }
                                }
                                else
                                    exceptionTextBuilder.AppendFormat("{0}{1}: {2}", Environment.NewLine, property.Name, property.GetValue(innerExcep, null));
                            }
                        }
                        catch (Exception ex)
                        {
                            // Failed to retrieve some information
                            exceptionTextBuilder.AppendFormat("{0}{1}: Failed to retrieve information. ({2})", Environment.NewLine, property.Name, ex.Message);
                        }
                    }

                    // Get Stack Trace information
                    if (innerExcep.StackTrace != null)
                    {
                        exceptionTextBuilder.AppendFormat("{0}{0}StackTrace Information{0}{1}", Environment.NewLine, ExceptionTextSeparator);
                        exceptionTextBuilder.AppendFormat("{0}{1}{0}", Environment.NewLine, innerExcep.StackTrace);
                    }

                    // Apply the logic for inner exception
                    innerExcep = innerExcep.InnerException;
                    scopeCounter++;
                }
            }
            return exceptionTextBuilder.ToString();
        }

        private void LogToMbmDbgSystem(Severity severity, string text)        
        {            
            MethodBase callingMethod = MbmFramework.Process.GetCallingMethod();            
            string funcName = callingMethod.GetName();            
            Block block = callingMethod.GetBlock();
            DbgPrintF((int)severity, (int)block, funcName, text);
        }

        private void LogToMbmDbgSystem(Severity severity, string function,  string text)
        {
            MethodBase callingMethod = MbmFramework.Process.GetCallingMethod();
            // The given function name is used, but the block is still taken from the calling
            // method.
            Block block = callingMethod.GetBlock();
            DbgPrintF((int)severity, (int)block, function, text);
        }


        //=================================================================================================
        // DbgPrintF
        //  - for logging into wmdbg system
        private void DbgPrintF(int severity, int block, string funcName, string format)
        {
            try
            {
                // Checked on every call. A missing DLL switches logging off for this instance.
                if (!File.Exists(MbmDbgDllPath))
                {
                    IsDbgLogsEnabled = false;   // Not able to log, since path is not available.
                    return;
                }

                // The DLL is loaded once per instance. If GetProcAddress returns zero,
                // GetDelegateForFunctionPointer throws, the catch below swallows it, and the
                // pointer stays null, so loading is retried on the next call.
                if (cashedMethodPointer == null)
                {
                    // load the dll
                    IntPtr dllPtr = MbmFramework.Native.LoadLibrary(MbmDbgDllPath);
                    IntPtr functionPtr = MbmFramework.Native.GetProcAddress(dllPtr, "DbgPrintf");

                    // cache the method handler
                    cashedMethodPointer = (Calvalin.Mbm.Native.DbgPrintf)Marshal.GetDelegateForFunctionPointer(functionPtr, typeof(Calvalin.Mbm.Native.DbgPrintf));
                }


                // Guard against format of string e.g. "123.12.2.345%d"
                format = format.Replace("%", "%%");
                
                cashedMethodPointer(severity, block, funcName, format);
            }
            catch
            { }
        }
    }
}
