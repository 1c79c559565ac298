/*
 * Loads a native activation client library at run time and exposes its functions as simple managed
 * calls that return a wrapper result code. InitializeSDK must run first: it checks that the
 * library and the agent executable exist, binds each native export to a delegate field,
 * initializes the library and registers MaaaCallbackHandler. Later calls pass the session handle
 * in hMAAA, which OpenSession fills. Native codes and statuses are translated by MapMaaaResult and
 * MapMaaaStatus. When the library sends a data or start message, the callback writes its answers
 * into the native buffer, taking data from the cache that DataUpdated fills.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;




namespace Calvalin.Mbm.ModelComponent
{
    /// <summary>
    /// Holds one native session: the bound function delegates, the session handle and the device
    /// data cache all live in instance fields, so one instance serves one session and InitializeSDK
    /// must be called on it before any other public method.
    /// </summary>
    internal class MaaaWrapper
    {
        /// <summary>
        /// Managed form of the device data that callers hand to DataUpdated; its fields are copied
        /// into MAAAAPI_DATA, with bActivated turned into MAAA_BOOL.
        /// </summary>
        public struct MaaaDeviceData
        {
            public string IMEI;
            public string ICCID;
            public string MSISDN;
            public string HWID;
            public bool bActivated;
        }


        /// <summary>
        /// Values 0 to 9 match MAAAAPI_RESULT one for one through MapMaaaResult, so the names line
        /// up with the native meanings.
        /// </summary>
        public enum MaaaResult
        {
            Success = 0,
            Failure = 1,
            ServerNotRunning = 2,
            NoCallback = 3,
            ActiveQueryIsOn = 4,
            InvalidArg = 5,
            AgentAlreadyRunning = 6,
            AlreadyInProgress = 7,
            ExecutionStopped = 8,
            OverlappedNotAllowed = 9,
            /// <summary>
            /// Has no native counterpart: the wrapper returns it when MaaaClient.dll or the agent
            /// is missing, or when any native call throws.
            /// </summary>
            DllFailure = 10,
            /// <summary>
            /// Alias for Success with the same value 0, so either name compares equal.
            /// </summary>
            MaaaResultOk = Success,
        }

        /// <summary>
        /// Same order and values 0 to 8 as the private MAAAAPI_STATUS, filled by MapMaaaStatus.
        /// </summary>
        public enum MaaaStatus
        {
            NoDevice = 0,
            NoSim = 1,
            InactiveSim = 2,
            InactiveSimWebsite = 3,
            MonitoringForActivation = 4,
            MonitoringError = 5,
            Activated = 6,
            Reporting = 7,
            ReportingExpired = 8
        }

        /// <summary>
        /// Both agent folders end with a backslash, because IXNOTIA_AGENT_EXE is appended to them
        /// directly when checking for the file and when building the start parameters.
        /// </summary>
        public const string IXNOTIA_AGENT_PATH_32 = @"C:\Program Files\AT&T\Service Activation\";
        public const string IXNOTIA_AGENT_PATH_64 = @"C:\Program Files (x86)\AT&T\Service Activation\";
        public const string IXNOTIA_AGENT_EXE = @"IXNOTIAAgent.exe";

        #region C# -- MaaaServerApi_t.h

        #region Structs -- MaaaServerApi_t.h

        /// <summary>
        /// Layout of the buffer the native library passes with MAAAAPI_MESSAGE_START_PARAM; both
        /// fields are fixed inline buffers of 260 UTF-16 characters, so the struct must keep this
        /// field order to match the native side.
        /// </summary>
        [StructLayout (LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct MAAAAPI_START_PARAMS
        {
            //[0] The path of AT&T 'Agent.exe'
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string strExePath;

            //[1] StartIn directory where the AT&T 'Agent.exe' is installed
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string strStartinDir;
        };

        /// <summary>
        /// Layout of the buffer passed with MAAAAPI_MESSAGE_DATA and of apiDataCache; each string
        /// is a fixed inline UTF-16 buffer, and marshalling cuts longer text to fit its SizeConst
        /// with room for the terminator.
        /// </summary>
        [StructLayout (LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct MAAAAPI_DATA
        {
            //[0] IMEI 15 digit
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
            public string wcIMEI;

            //[1] ICCID  SIM Card Unique Identifier
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
            public string wcICCID;

            //[2] MSISDN Subscriber identifier e.g phone number
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
            public string wcMSISDN;

            //[3] Hardware Identifier The machine where the device is plugged into
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 200)]
            public string wcHWID;

            //[4] 1 - activated; 0 -inactivated
            public MAAA_BOOL bActivated;

        };

        // Use this to retreive the APN information on the modem. This should be called after the activation is 
        // successfully completed.
        [StructLayout (LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct MAAAAPI_CORE_PATH
        {
            /// <summary>
            /// GetApnData passes this struct with strPath left unset, so the native side gets an
            /// empty path buffer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string strPath;
        };

        /// <summary>
        /// Filled by the native GetApnData; each of the four strings is an inline buffer of 80
        /// UTF-16 characters, so the struct is passed by reference and read back after the call.
        /// </summary>
        [StructLayout (LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct MAAAAPI_APN_DATA
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string apn;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string username;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string password;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string dialNumber;
        };

        #endregion Structs -- MaaaServerApi_t.h


        #region Enums -- MaaaServerApi_t.h

        /// <summary>
        /// Implicit numbering runs from 0 for no device to 8 for reporting expired, the same as
        /// MaaaStatus.
        /// </summary>
        private enum MAAAAPI_STATUS
        {
            MAAAAPI_STATUS_no_device = 0,
            MAAAAPI_STATUS_no_sim,
            MAAAAPI_STATUS_inactive_sim,
            MAAAAPI_STATUS_inactive_sim_Website,
            MAAAAPI_STATUS_monitoring_for_activation,
            MAAAAPI_STATUS_monitoring_error,
            MAAAAPI_STATUS_activated,
            MAAAAPI_STATUS_reporting,

            MAAAAPI_STATUS_reporting_expired // added in version 2.1.1.0
        };

        /// <summary>
        /// Implicit numbering gives 0 for success up to 9 for overlapped not allowed, matching
        /// MaaaResult values 0 to 9.
        /// </summary>
        private enum MAAAAPI_RESULT
        {
            MAAAAPI_SUCCESS = 0,
            MAAAAPI_FAILURE,
            MAAAAPI_SERVER_NOT_RUNNING,	// this message will always be followed by MAAAAPI_MESSAGE_START_PARAM
            MAAAAPI_NO_CALLBACK,		// MAAAAPI_SetCallBack was not called prior to calling this function ( like MAAAAPI_Open)
            MAAAAPI_ACTIVE_QUERY_IS_ON,	// MAAAAPI_DataUpdated can be called only we active query is on.
            MAAAAPI_INVALID_ARG,
            MAAAAPI_AGENT_ALREADY_RUNNING,	// function will return this status only when MAAAAPI_Begin or a prior call to this function reported server not running. 
            MAAAAPI_ALREADY_IN_PROGRESS,	// MAAAAPI_Begin cannot be called for a second time when a prior call is in progress.
            MAAAAPI_EXECUTION_STOPPED,		// This value is posted in the callback when MAAAAPI_MESSAGE_EXECUTION_ENDED is posted.
            MAAAAPI_OVERLAPPED_NOT_ALLOWED,	// new in version 2.1.1.0
        };

        /// <summary>
        /// Message codes received by MaaaCallbackHandler: 0 for data, 1 for start parameters, 2 for
        /// device search completed.
        /// </summary>
        private enum MAAAAPI_MESSAGE
        {
            MAAAAPI_MESSAGE_DATA = 0,
            MAAAAPI_MESSAGE_START_PARAM,

            MAAAAPI_MESSAGE_FIND_DEVICES_COMPLETED  // new in version 2.1.1.0
        };

        // Use this to retreive the APN information on the modem. This should be called after the activation is 
        // successfully completed.
        public enum MAAAAPI_APN_TYPE
        {
            MAAAAPI_APN_PRIMARY = 0, // Up to 15 MB is charged
            MAAAAPI_APN_ACTIVATION     // Free of charge ()
        }

        
        /// <summary>
        /// An enum rather than bool so it marshals as a 4-byte integer with 0 and 1, both inside
        /// MAAAAPI_DATA and as an argument.
        /// </summary>
        public enum MAAA_BOOL
        {
            MAAA_FALSE = 0,
            MAAA_TRUE = 1
        }

        #endregion


        /// <summary>
        /// Signature of the function the native library calls back: the message code, a pointer to
        /// a buffer of the matching struct and its size; the handler reads and rewrites that buffer
        /// in place.
        /// </summary>
        [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
        private delegate void Callback (MAAAAPI_MESSAGE message, IntPtr pData, int iDataSize);

        #endregion


        #region fnDelegate -- MaaaServerApi Delegates

        // MAAAAPI_RESULT __stdcall MAAAAPI_Initalize();
        [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
        private delegate MAAAAPI_RESULT MAAA_API_Initalize ();

        // MAAAAPI_RESULT __stdcall MAAAAPI_SetCallBack(int hMAAA, MAAA_PVOIDT pCallbackFunc, LPVOID lpVoid);
        [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
        private delegate MAAAAPI_RESULT MAAA_API_SetCallBack (int hMAAA, Callback pCallbackFunc, ref uint lpVoid);

        //extern "C" MAAAAPI_API MAAAAPI_RESULT __stdcall MAAAAPI_Open(MAAA_INT32T* phMAAA);
        [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
        private delegate MAAAAPI_RESULT MAAA_API_Open (ref int phMAAA);

        // extern "C" MAAAAPI_API MAAAAPI_RESULT __stdcall MAAAAPI_Close(int hMAAA);
        [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
        private delegate MAAAAPI_RESULT MAAA_API_Close (int hMAAA);

        // extern "C" MAAAAPI_API MAAAAPI_RESULT __stdcall MAAAAPI_Terminate(int hMAAA);
        [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
        private delegate MAAAAPI_RESULT MAAA_API_Terminate (int hMAAA);

        // extern "C" MAAAAPI_API MAAAAPI_RESULT __stdcall MAAAAPI_Begin(int hMAAA); // function returns MAAAAPI_SUCCESS or MAAAAPI_FAILURE only indicating 
        [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
        private delegate MAAAAPI_RESULT MAAA_API_Begin (int hMAAA);

        // extern "C" MAAAAPI_API MAAAAPI_RESULT __stdcall MAAAAPI_End();
        [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
        private delegate MAAAAPI_RESULT MAAA_API_End (int hMAAA);

        // extern "C" MAAAAPI_API MAAAAPI_RESULT __stdcall MAAAAPI_GetStatus( int hMAAA, MAAAAPI_STATUS *status );
        [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
        private delegate MAAAAPI_RESULT MAAA_API_GetStatus (int hMAAA, ref MAAAAPI_STATUS status);

        //MAAAAPI_RESULT __stdcall MAAAAPI_DataUpdated();
        [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
        private delegate MAAAAPI_RESULT MAAA_API_DataUpdated (int hMAAA);

        //void __stdcall MAAAAPI_SetActiveQueryStatus(bool bActive); // 2.2.9.0 added this API
        [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
        private delegate MAAAAPI_RESULT MAAA_API_SetActiveQueryStatus (int hMAAA, MAAA_BOOL bActive);

        /// <summary>
        /// Unlike the other delegates this takes no session handle; the path and APN data are
        /// passed by reference so the native side can read and fill them.
        /// </summary>
        [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
        private delegate MAAAAPI_RESULT MAAA_API_GetApnData (ref MAAAAPI_CORE_PATH path, MAAAAPI_APN_TYPE apn_type, ref MAAAAPI_APN_DATA data);

        #endregion


        /// <summary>
        /// Checks files, binds every native export, then calls Initalize and SetCallback in that
        /// order, stopping at the first non-success result; a missing export makes
        /// GetDelegateForFunctionPointer throw on a zero pointer, which the catch turns into
        /// DllFailure.
        /// </summary>
        public MaaaResult InitializeSDK ()
        {
            MaaaResult result = MaaaResult.Success;

            try
            {
                // ApplicationPath has the file name appended directly, so it is expected to end
                // with a folder separator.
                if ( !System.IO.File.Exists (MbmFramework.FileSystem.ApplicationPath + "MaaaClient.dll") )
                {
                    MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Error, "MaaaClient.dll missing ({0})", MbmFramework.FileSystem.ApplicationPath);
                    return MaaaResult.DllFailure;
                }

                bool bAgentPresent32 = System.IO.File.Exists (MaaaWrapper.IXNOTIA_AGENT_PATH_32 + MaaaWrapper.IXNOTIA_AGENT_EXE);
                bool bAgentPresent64 = System.IO.File.Exists (MaaaWrapper.IXNOTIA_AGENT_PATH_64 + MaaaWrapper.IXNOTIA_AGENT_EXE);
                // Either agent location is enough here; the callback later picks the first one
                // that exists.
                if ( !bAgentPresent32 && !bAgentPresent64 )
                {
                    MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Error, "{0} missing ({1}, {2})", MaaaWrapper.IXNOTIA_AGENT_EXE, MaaaWrapper.IXNOTIA_AGENT_PATH_32, MaaaWrapper.IXNOTIA_AGENT_PATH_64);
                    return MaaaResult.DllFailure;
                }

                // The returned module handle is kept only in this local, so the library stays
                // loaded for the process while the delegate fields point into it.
                IntPtr hMaaaClient = MbmFramework.Native.LoadLibrary (MbmFramework.FileSystem.ApplicationPath + "MaaaClient.dll");
                MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Info, "MaaaClient.dll loaded ({0})", MbmFramework.FileSystem.ApplicationPath);

                IntPtr intPtrMAAAAPI_Initalize = MbmFramework.Native.GetProcAddress (hMaaaClient, "MAAA_API_Initalize");
                this.fnMaaaInitalize = (MAAA_API_Initalize)Marshal.GetDelegateForFunctionPointer (intPtrMAAAAPI_Initalize, typeof (MAAA_API_Initalize));

                IntPtr intPtrMAAAAPI_SetCallback = MbmFramework.Native.GetProcAddress (hMaaaClient, "MAAA_API_SetCallBack");
                this.fnMaaaSetCallback = (MAAA_API_SetCallBack)Marshal.GetDelegateForFunctionPointer (intPtrMAAAAPI_SetCallback, typeof (MAAA_API_SetCallBack));

                IntPtr intPtrMAAAAPI_Open = MbmFramework.Native.GetProcAddress (hMaaaClient, "MAAA_API_Open");
                this.fnMaaaOpen = (MAAA_API_Open)Marshal.GetDelegateForFunctionPointer (intPtrMAAAAPI_Open, typeof (MAAA_API_Open));

                IntPtr intPtrMAAAAPI_Close = MbmFramework.Native.GetProcAddress (hMaaaClient, "MAAA_API_Close");
                this.fnMaaaClose = (MAAA_API_Close)Marshal.GetDelegateForFunctionPointer (intPtrMAAAAPI_Close, typeof (MAAA_API_Close));

                IntPtr intPtrMAAAAPI_Terminate = MbmFramework.Native.GetProcAddress (hMaaaClient, "MAAA_API_Terminate");
                this.fnMaaaTerminate = (MAAA_API_Terminate)Marshal.GetDelegateForFunctionPointer (intPtrMAAAAPI_Terminate, typeof (MAAA_API_Terminate));

                IntPtr intPtrMAAAAPI_Begin = MbmFramework.Native.GetProcAddress (hMaaaClient, "MAAA_API_Begin");
                this.fnMaaaBegin = (MAAA_API_Begin)Marshal.GetDelegateForFunctionPointer (intPtrMAAAAPI_Begin, typeof (MAAA_API_Begin));

                IntPtr intPtrMAAAAPI_End = MbmFramework.Native.GetProcAddress (hMaaaClient, "MAAA_API_End");
                this.fnMaaaEnd = (MAAA_API_End)Marshal.GetDelegateForFunctionPointer (intPtrMAAAAPI_End, typeof (MAAA_API_End));

                IntPtr intPtrMAAAAPI_GetStatus = MbmFramework.Native.GetProcAddress (hMaaaClient, "MAAA_API_GetStatus");
                this.fnMaaaGetStatus = (MAAA_API_GetStatus)Marshal.GetDelegateForFunctionPointer (intPtrMAAAAPI_GetStatus, typeof (MAAA_API_GetStatus));

                IntPtr intPtrMAAAAPI_DataUpdated = MbmFramework.Native.GetProcAddress (hMaaaClient, "MAAA_API_DataUpdated");
                this.fnMaaaDataUpdated = (MAAA_API_DataUpdated)Marshal.GetDelegateForFunctionPointer (intPtrMAAAAPI_DataUpdated, typeof (MAAA_API_DataUpdated));

                IntPtr intPtrMAAAAPI_SetActiveQueryStatus = MbmFramework.Native.GetProcAddress (hMaaaClient, "MAAA_API_SetActiveQueryStatus");
                this.fnMaaaSetActiveQueryStatus = (MAAA_API_SetActiveQueryStatus)Marshal.GetDelegateForFunctionPointer (intPtrMAAAAPI_SetActiveQueryStatus, typeof (MAAA_API_SetActiveQueryStatus));

                IntPtr intPtrMAAAAPI_GetApnData = MbmFramework.Native.GetProcAddress (hMaaaClient, "MAAA_API_GetApnData");
                this.fnMaaaGetApnData = (MAAA_API_GetApnData)Marshal.GetDelegateForFunctionPointer (intPtrMAAAAPI_GetApnData, typeof (MAAA_API_GetApnData));
                MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Info, "MAAA SDK functions setup");


                // Initalize runs only after every delegate is bound, so an export missing from the
                // library fails before any native state is changed.
                MAAAAPI_RESULT iRetVal = fnMaaaInitalize ();
                result = this.MapMaaaResult (iRetVal);
                MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Info, "MAAA SDK Initalize (result: {0})", result);

                if ( MaaaResult.Success != result )
                    return result;

                if ( this.fnCallback == null ) //make sure to hold a reference to the callback as to not be collected by the Garbage Collector
                {
                    this.fnCallback = this.MaaaCallbackHandler;
                }
                uint lpHardwareFilterGUID = 0; //Specify a hardware filter GUID of the hardware class you'd like to filter on. Passing 0 mean this is not used. 
                // Passes hMAAA as it stands, which is still 0 unless OpenSession ran earlier, and
                // passes the stored delegate so the same object stays referenced by the field
                // after the native side keeps its pointer.
                iRetVal = fnMaaaSetCallback (hMAAA, this.fnCallback, ref lpHardwareFilterGUID);
                result = this.MapMaaaResult (iRetVal);
                MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Info, "MAAA SDK SetCallback (result: {0})", result);

                if ( MaaaResult.Success != result )
                    return result;
            }
            catch ( Exception e )
            {
                // Any exception in loading, binding or the native calls is logged and reported as
                // DllFailure instead of being rethrown.
                MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Error, e.Message);
                result = MaaaResult.DllFailure;
            }

            MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Info, "InitializeSDK (result: {0})", result);
            return result;
        }

        /// <summary>
        /// The native Open writes the new session handle straight into hMAAA, which every later
        /// session call reads; before InitializeSDK the delegate is null, and the resulting
        /// exception becomes DllFailure.
        /// </summary>
        public MaaaResult OpenSession ()
        {
            MaaaResult result = MaaaResult.Success;

            try
            {
                MAAAAPI_RESULT iRetVal = fnMaaaOpen (ref this.hMAAA);
                result = this.MapMaaaResult (iRetVal);
            }
            catch ( Exception e )
            {
                MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Error, e.Message);
                result = MaaaResult.DllFailure;
            }

            MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Info, "OpenSession (result: {0})", result);

            return result;
        }

        /// <summary>
        /// Closes the session named by hMAAA but leaves the field unchanged, so it still holds the
        /// old handle afterwards.
        /// </summary>
        public MaaaResult CloseSession ()
        {
            MaaaResult result = MaaaResult.Success;

            try
            {
                MAAAAPI_RESULT iRetVal = fnMaaaClose (this.hMAAA);
                result = this.MapMaaaResult (iRetVal);
            }
            catch ( Exception e )
            {
                MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Error, e.Message);
                result = MaaaResult.DllFailure;
            }

            MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Info, "CloseSession (result: {0})", result);

            return result;
        }

        /// <summary>
        /// Passes the current hMAAA to the native Terminate and maps its code; like the other
        /// wrappers, exceptions become DllFailure.
        /// </summary>
        public MaaaResult TerminateSession ()
        {
            MaaaResult result = MaaaResult.Success;

            try
            {
                MAAAAPI_RESULT iRetVal = fnMaaaTerminate (this.hMAAA);
                result = this.MapMaaaResult (iRetVal);
            }
            catch ( Exception e )
            {
                MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Error, e.Message);
                result = MaaaResult.DllFailure;
            }

            MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Info, "TerminateSession (result: {0})", result);

            return result;
        }

        /// <summary>
        /// Starts native activation for the session in hMAAA; results such as AlreadyInProgress or
        /// AgentAlreadyRunning come back through MapMaaaResult unchanged in meaning.
        /// </summary>
        public MaaaResult BeginActivation ()
        {
            MaaaResult result = MaaaResult.Success;

            try
            {
                MAAAAPI_RESULT iRetVal = fnMaaaBegin (this.hMAAA);
                result = this.MapMaaaResult (iRetVal);

            }
            catch ( Exception e )
            {
                MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Error, e.Message);
                result = MaaaResult.DllFailure;
            }

            MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Info, "BeginActivation (result: {0})", result);

            return result;
        }

        /// <summary>
        /// Ends activation for the session in hMAAA and returns the mapped native result.
        /// </summary>
        public MaaaResult EndActivation ()
        {
            MaaaResult result = MaaaResult.Success;

            try
            {
                MAAAAPI_RESULT iRetVal = fnMaaaEnd (this.hMAAA);
                result = this.MapMaaaResult (iRetVal);
            }
            catch ( Exception e )
            {
                MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Error, e.Message);
                result = MaaaResult.DllFailure;
            }

            MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Info, "EndActivation (result: {0})", result);

            return result;
        }

        /// <summary>
        /// Fills status only when the native call returns without throwing; after an exception
        /// status keeps the value the caller passed in, and the log line shows that value.
        /// </summary>
        public MaaaResult GetStatus (ref MaaaStatus status)
        {
            MaaaResult result = MaaaResult.Success;

            try
            {
                // Preset to activated, so if the native call leaves it untouched the caller
                // receives MaaaStatus.Activated.
                MAAAAPI_STATUS maaaStatus = MAAAAPI_STATUS.MAAAAPI_STATUS_activated;
                MAAAAPI_RESULT iRetVal = fnMaaaGetStatus (this.hMAAA, ref maaaStatus);
                result = this.MapMaaaResult (iRetVal);
                status = this.MapMaaaStatus (maaaStatus);
            }
            catch ( Exception e )
            {
                MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Error, e.Message);
                result = MaaaResult.DllFailure;
            }

            MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Info, "GetStatus (result: {0}, status [out]; {1})", result, status);

            return result;
        }

        /// <summary>
        /// Stores the caller's device data in apiDataCache before telling the library that data
        /// changed, so a MAAAAPI_MESSAGE_DATA callback that follows reads these values from the
        /// cache.
        /// </summary>
        public MaaaResult DataUpdated (MaaaDeviceData deviceData)
        {
            MaaaResult result = MaaaResult.Success;

            try
            {
                //Assigining the following fields to the cache should be the only difference from a c++ MaaaDataUpdated() implementation
                apiDataCache.wcIMEI = deviceData.IMEI;
                apiDataCache.wcICCID = deviceData.ICCID;
                apiDataCache.wcMSISDN = deviceData.MSISDN;
                apiDataCache.wcHWID = deviceData.HWID;
                // For example, deviceData.bActivated true becomes MAAA_TRUE, which is written as 1
                // into the native buffer.
                apiDataCache.bActivated = deviceData.bActivated ? MAAA_BOOL.MAAA_TRUE : MAAA_BOOL.MAAA_FALSE;

                // The cache is set whether or not this call succeeds, so later data callbacks use
                // the new values even after a failure result.
                MAAAAPI_RESULT iRetVal = fnMaaaDataUpdated (this.hMAAA);

                result = this.MapMaaaResult (iRetVal);
            }
            catch ( Exception e )
            {
                MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Error, e.Message);
                result = MaaaResult.DllFailure;
            }

            // Logs all members of the incoming data, including on failure, using the framework's
            // struct formatter.
            MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Info, "DataUpdated (result: {0}, deviceData [in]: {1})", result, MbmFramework.Text.String.StructMembersToString (deviceData));

            return result;
        }

        /// <summary>
        /// Turns the bool into MAAA_BOOL and passes it with hMAAA to the native active query
        /// setter.
        /// </summary>
        public MaaaResult SetActiveStatus (bool bActive)
        {
            MaaaResult result = MaaaResult.Success;

            try
            {
                MAAA_BOOL active = bActive ? MAAA_BOOL.MAAA_TRUE : MAAA_BOOL.MAAA_FALSE;
                // The native return value is not read, so the result reports Success unless the
                // call throws.
                fnMaaaSetActiveQueryStatus (this.hMAAA, active);
            }
            catch ( Exception e )
            {
                MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Error, e.Message);
                result = MaaaResult.DllFailure;
            }

            MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Info, "SetActiveStatus (result: {0}, active [in]: {1})", result, bActive);

            return result;
        }


        /// <summary>
        /// Always returns an APN struct; the outcome is given through result, and when the call
        /// fails or throws the returned struct holds whatever the native side wrote, or unset
        /// strings.
        /// </summary>
        public MAAAAPI_APN_DATA GetApnData (out MaaaResult result)
        {
            result = MaaaResult.Success;

            MAAAAPI_APN_DATA apnData = new MAAAAPI_APN_DATA ();

            try
            {
                MAAAAPI_CORE_PATH path = new MAAAAPI_CORE_PATH ();
                // Requests the activation APN type, not the primary one, with an empty core path.
                MAAAAPI_RESULT iRetVal = fnMaaaGetApnData.Invoke (ref path, MAAAAPI_APN_TYPE.MAAAAPI_APN_ACTIVATION, ref apnData);
                result = this.MapMaaaResult (iRetVal);
            }
            catch ( Exception ex )
            {
                MbmFramework.Debug.LogException (ex, "");
                result = MaaaResult.DllFailure;
            }

            MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Info, "GetApnData (result: {0})", result);

            return apnData; ;
        }




        /// <summary>
        /// Translates each known native code to the wrapper code of the same value; any other
        /// value, such as 10 or higher, maps to Failure.
        /// </summary>
        private MaaaWrapper.MaaaResult MapMaaaResult (MaaaWrapper.MAAAAPI_RESULT resIn)
        {
            MaaaWrapper.MaaaResult resultOut = MaaaWrapper.MaaaResult.Failure;

            switch ( resIn )
            {
                case MaaaWrapper.MAAAAPI_RESULT.MAAAAPI_SUCCESS:
                    resultOut = MaaaWrapper.MaaaResult.Success;
                    break;
                case MaaaWrapper.MAAAAPI_RESULT.MAAAAPI_FAILURE:
                    resultOut = MaaaWrapper.MaaaResult.Failure;
                    break;
                case MaaaWrapper.MAAAAPI_RESULT.MAAAAPI_SERVER_NOT_RUNNING:
                    resultOut = MaaaWrapper.MaaaResult.ServerNotRunning;
                    break;
                case MaaaWrapper.MAAAAPI_RESULT.MAAAAPI_NO_CALLBACK:
                    resultOut = MaaaWrapper.MaaaResult.NoCallback;
                    break;
                case MaaaWrapper.MAAAAPI_RESULT.MAAAAPI_ACTIVE_QUERY_IS_ON:
                    resultOut = MaaaWrapper.MaaaResult.ActiveQueryIsOn;
                    break;
                case MaaaWrapper.MAAAAPI_RESULT.MAAAAPI_INVALID_ARG:
                    resultOut = MaaaWrapper.MaaaResult.InvalidArg;
                    break;
                case MaaaWrapper.MAAAAPI_RESULT.MAAAAPI_AGENT_ALREADY_RUNNING:
                    resultOut = MaaaWrapper.MaaaResult.AgentAlreadyRunning;
                    break;
                case MaaaWrapper.MAAAAPI_RESULT.MAAAAPI_ALREADY_IN_PROGRESS:
                    resultOut = MaaaWrapper.MaaaResult.AlreadyInProgress;
                    break;
                case MaaaWrapper.MAAAAPI_RESULT.MAAAAPI_EXECUTION_STOPPED:
                    resultOut = MaaaWrapper.MaaaResult.ExecutionStopped;
                    break;
                case MaaaWrapper.MAAAAPI_RESULT.MAAAAPI_OVERLAPPED_NOT_ALLOWED:
                    resultOut = MaaaWrapper.MaaaResult.OverlappedNotAllowed;
                    break;
                default:
                    resultOut = MaaaWrapper.MaaaResult.Failure;
                    break;
            }

            return resultOut;
        }

        /// <summary>
        /// Translates each native status to the same-valued MaaaStatus; any unknown value, for
        /// example 9, falls into the default and is reported as Activated.
        /// </summary>
        private MaaaWrapper.MaaaStatus MapMaaaStatus (MaaaWrapper.MAAAAPI_STATUS stIn)
        {
            MaaaWrapper.MaaaStatus stOut = MaaaWrapper.MaaaStatus.Activated;

            switch ( stIn )
            {
                case MaaaWrapper.MAAAAPI_STATUS.MAAAAPI_STATUS_no_device:
                    stOut = MaaaWrapper.MaaaStatus.NoDevice;
                    break;
                case MaaaWrapper.MAAAAPI_STATUS.MAAAAPI_STATUS_no_sim:
                    stOut = MaaaWrapper.MaaaStatus.NoSim;
                    break;
                case MaaaWrapper.MAAAAPI_STATUS.MAAAAPI_STATUS_inactive_sim:
                    stOut = MaaaWrapper.MaaaStatus.InactiveSim;
                    break;
                case MaaaWrapper.MAAAAPI_STATUS.MAAAAPI_STATUS_inactive_sim_Website:
                    stOut = MaaaWrapper.MaaaStatus.InactiveSimWebsite;
                    break;
                case MaaaWrapper.MAAAAPI_STATUS.MAAAAPI_STATUS_monitoring_for_activation:
                    stOut = MaaaWrapper.MaaaStatus.MonitoringForActivation;
                    break;
                case MaaaWrapper.MAAAAPI_STATUS.MAAAAPI_STATUS_monitoring_error:
                    stOut = MaaaWrapper.MaaaStatus.MonitoringError;
                    break;
                case MaaaWrapper.MAAAAPI_STATUS.MAAAAPI_STATUS_activated:
                    stOut = MaaaWrapper.MaaaStatus.Activated;
                    break;
                case MaaaWrapper.MAAAAPI_STATUS.MAAAAPI_STATUS_reporting:
                    stOut = MaaaWrapper.MaaaStatus.Reporting;
                    break;
                case MaaaWrapper.MAAAAPI_STATUS.MAAAAPI_STATUS_reporting_expired:
                    stOut = MaaaWrapper.MaaaStatus.ReportingExpired;
                    break;
                default:
                    stOut = MaaaWrapper.MaaaStatus.Activated;
                    break;
            }

            return stOut;
        }

        /// <summary>
        /// Runs when the native library calls back; for data and start messages it reads the struct
        /// at pData, changes its fields and writes it back to the same memory, so the native side
        /// sees the answer once this method returns.
        /// </summary>
        private void MaaaCallbackHandler (MAAAAPI_MESSAGE message, IntPtr pData, int iDataSize)
        {
            switch ( message )
            {
                case MaaaWrapper.MAAAAPI_MESSAGE.MAAAAPI_MESSAGE_DATA:
                {
                    MAAAAPI_DATA maaaDataCS = new MAAAAPI_DATA ();
                    // Reads the native buffer first, so the copy back below writes a whole struct
                    // of the expected layout.
                    maaaDataCS = (MAAAAPI_DATA)System.Runtime.InteropServices.Marshal.PtrToStructure (pData, typeof (MAAAAPI_DATA));

                    // All five fields are replaced by the cached values from the last DataUpdated;
                    // before any DataUpdated call the cache holds default values with null
                    // strings.
                    maaaDataCS.wcIMEI = this.apiDataCache.wcIMEI;
                    maaaDataCS.wcICCID = this.apiDataCache.wcICCID;
                    maaaDataCS.wcMSISDN = this.apiDataCache.wcMSISDN;
                    maaaDataCS.wcHWID = this.apiDataCache.wcHWID;
                    maaaDataCS.bActivated = this.apiDataCache.bActivated;

                    // The false argument means the old contents at pData are not freed; with
                    // inline string buffers the struct is copied in place.
                    Marshal.StructureToPtr (maaaDataCS, pData, false);
                    int iSize = Marshal.SizeOf (maaaDataCS);

                    MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Info, "MaaaCallbackHandler: MAAAAPI_MESSAGE_DATA ({0})", MbmFramework.Text.String.StructMembersToString (maaaDataCS));
                }
                break;

                case MaaaWrapper.MAAAAPI_MESSAGE.MAAAAPI_MESSAGE_START_PARAM:
                {
                    MAAAAPI_START_PARAMS maaaStartParams = new MAAAAPI_START_PARAMS ();
                    maaaStartParams = (MAAAAPI_START_PARAMS)Marshal.PtrToStructure (pData, typeof (MAAAAPI_START_PARAMS));

                    // The 32-bit folder is checked first, so when both agents exist the one under
                    // IXNOTIA_AGENT_PATH_32 is used.
                    if ( System.IO.File.Exists (MaaaWrapper.IXNOTIA_AGENT_PATH_32 + MaaaWrapper.IXNOTIA_AGENT_EXE) )
                    {
                        maaaStartParams.strStartinDir = MaaaWrapper.IXNOTIA_AGENT_PATH_32;
                        maaaStartParams.strExePath = MaaaWrapper.IXNOTIA_AGENT_PATH_32 + MaaaWrapper.IXNOTIA_AGENT_EXE;
                    }
                    else if ( System.IO.File.Exists (MaaaWrapper.IXNOTIA_AGENT_PATH_64 + MaaaWrapper.IXNOTIA_AGENT_EXE) )
                    {
                        maaaStartParams.strStartinDir = MaaaWrapper.IXNOTIA_AGENT_PATH_64;
                        maaaStartParams.strExePath = MaaaWrapper.IXNOTIA_AGENT_PATH_64 + MaaaWrapper.IXNOTIA_AGENT_EXE;
                    }
                    else
                    {
                        MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Error, "AT&T Agent missing ({0}, {1})", MaaaWrapper.IXNOTIA_AGENT_PATH_32 + MaaaWrapper.IXNOTIA_AGENT_EXE, MaaaWrapper.IXNOTIA_AGENT_PATH_64 + MaaaWrapper.IXNOTIA_AGENT_EXE);
                        // When no agent is found both fields are set to empty strings, which are
                        // still written back so the native side receives empty paths.
                        maaaStartParams.strStartinDir = string.Empty;
                        maaaStartParams.strExePath = string.Empty;
                    }

                    // Writes the chosen folder and full executable path into the native buffer in
                    // place of what it held.
                    Marshal.StructureToPtr (maaaStartParams, pData, false);
                    MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Info, "MaaaCallbackHandler: MAAAAPI_MESSAGE_START_PARAM ({0})", MbmFramework.Text.String.StructMembersToString (maaaStartParams));
                }
                break;

                // Device search completion is only logged; nothing is written back to pData.
                case MaaaWrapper.MAAAAPI_MESSAGE.MAAAAPI_MESSAGE_FIND_DEVICES_COMPLETED:
                    MbmFramework.Debug.Log (Calvalin.Mbm.Debug.Severity.Info, "MaaaCallbackHandler: MAAAAPI_MESSAGE_FIND_DEVICES_COMPLETED unhandled");
                    break;
                default:
                {
                    //Unhandled
                    break;
                }
            }

        }



        /// <summary>
        /// Kept as a field so the delegate handed to the native side stays reachable for as long as
        /// this instance lives; it is created once, on the first InitializeSDK call.
        /// </summary>
        private Callback fnCallback;
        /// <summary>
        /// Bound by InitializeSDK from the loaded library exports; each stays null until then, so
        /// calling a public method first throws inside its try and returns DllFailure.
        /// </summary>
        private MAAA_API_Initalize fnMaaaInitalize;
        private MAAA_API_SetCallBack fnMaaaSetCallback;
        private MAAA_API_Open fnMaaaOpen;
        private MAAA_API_Close fnMaaaClose;
        private MAAA_API_Terminate fnMaaaTerminate;
        private MAAA_API_Begin fnMaaaBegin;
        private MAAA_API_End fnMaaaEnd;
        private MAAA_API_GetStatus fnMaaaGetStatus;
        private MAAA_API_DataUpdated fnMaaaDataUpdated;
        private MAAA_API_SetActiveQueryStatus fnMaaaSetActiveQueryStatus;
        private MAAA_API_GetApnData fnMaaaGetApnData;
        /// <summary>
        /// Native session handle: 0 until OpenSession succeeds, then read by every session call,
        /// and left unchanged by Close and Terminate.
        /// </summary>
        private int hMAAA = 0;

        /// <summary>
        /// Last device data given to DataUpdated; MaaaCallbackHandler copies it into the native
        /// buffer for each data message.
        /// </summary>
        private MAAAAPI_DATA apiDataCache;
    }
}
