/*
 * Runs one SIM activation at a time through a MaaaWrapper session on a background thread, shared
 * through the Instance singleton. A flag set on a user connect gates MaaaSimActivation. That
 * method initializes the SDK once, sets the state to Activating and starts Activate, and while
 * that state holds GetConnectionState reports Activating. Activate opens a session, sends the
 * device's identifiers, begins the activation and polls its status. It then ends the session,
 * records Connected or Disconnected under mLock and asks ConnectionComponent to resynchronize.
 * AbortMaaaActivation ends a running activation from another thread.
 */
using System.Threading;
using Calvalin.Mbm.Debug;
using Calvalin.MBM;

namespace Calvalin.Mbm.ModelComponent
{
    /// <summary>
    /// Activates an inactive IXNOTIA SIM through AT&amp;T's MAAA agent when a connect started by the user fails
    /// (customization MaaaIXNOTIASimActivation). While the activation runs, the connection shows as activating.
    /// </summary>
    internal class MaaaIXNOTIASimComponent
    {
        private static MaaaIXNOTIASimComponent mInstance;
        private readonly object mLock = new object();
        private MaaaWrapper mMaaaWrapper;
        /// <summary>
        /// Read and written under mLock; only Activating counts as in progress, so Unknown,
        /// Connected and Disconnected all let a new activation start.
        /// </summary>
        private MaaaSimActivationStates mState = MaaaSimActivationStates.Unknown;
        private Thread mActivationThread;

        private MaaaIXNOTIASimComponent()
        {
        }

        public static MaaaIXNOTIASimComponent Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new MaaaIXNOTIASimComponent();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Set when the user asks to connect; an activation only follows a connect the user asked for.
        /// </summary>
        public bool ConnectButtonPressed { get; set; }

        public bool MAAAActivatingInProgress
        {
            get { return mState == MaaaSimActivationStates.Activating; }
        }

        private IDeviceComponent Device
        {
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }

        /// <summary>
        /// The connection state to show while the activation runs.
        /// </summary>
        public ConnectionState GetConnectionState(ConnectionState state)
        {
            return MAAAActivatingInProgress ? ConnectionState.Activating : state;
        }

        /// <summary>
        /// Starts the activation after a failed connect the user asked for.
        /// </summary>
        public void MaaaSimActivation()
        {
            lock (mLock)
            {
                // The flag is cleared only when an activation is about to be tried, so one press
                // leads to at most one attempt; a later failed connect needs a new press.
                if (!ConnectButtonPressed || MAAAActivatingInProgress)
                {
                    return;
                }
                ConnectButtonPressed = false;

                // The wrapper is stored only after InitializeSDK succeeds, so a failed
                // initialization is tried again on the next call and a successful one is not
                // repeated.
                if (mMaaaWrapper == null)
                {
                    MaaaWrapper wrapper = new MaaaWrapper();
                    if (wrapper.InitializeSDK() != MaaaWrapper.MaaaResult.Success)
                    {
                        MbmFramework.Debug.Log(Severity.Warning, "MAAA initialization failed - no SIM activation");
                        return;
                    }
                    mMaaaWrapper = wrapper;
                }

                // The state is set inside the lock before the thread starts, so a concurrent
                // caller already sees the activation as in progress.
                mState = MaaaSimActivationStates.Activating;
                mActivationThread = MbmFramework.Thread.ExecuteOnNewThread("MaaaSimActivationThread", Activate);
            }
        }

        /// <summary>
        /// Stops a running activation (the user disconnected).
        /// </summary>
        public void AbortMaaaActivation()
        {
            lock (mLock)
            {
                if (!MAAAActivatingInProgress)
                {
                    return;
                }
                // The Thread.CurrentThread check keeps the activation thread from aborting itself.
                if (mActivationThread != null && mActivationThread.IsAlive && mActivationThread != Thread.CurrentThread)
                {
                    mActivationThread.Abort();
                }
                mMaaaWrapper.EndActivation();
                mMaaaWrapper.TerminateSession();
                mState = MaaaSimActivationStates.Disconnected;
            }
        }

        private void Activate()
        {
            // Starting at InactiveSim lets the polling loop run once every setup step has
            // succeeded; the first step that fails leaves result not Success, which skips the
            // remaining steps and the loop.
            MaaaWrapper.MaaaStatus status = MaaaWrapper.MaaaStatus.InactiveSim;
            MaaaWrapper.MaaaResult result = mMaaaWrapper.OpenSession();
            if (result == MaaaWrapper.MaaaResult.Success)
            {
                result = mMaaaWrapper.SetActiveStatus(false);
            }
            if (result == MaaaWrapper.MaaaResult.Success)
            {
                int error = 0;
                MaaaWrapper.MaaaDeviceData data = new MaaaWrapper.MaaaDeviceData();
                data.IMEI = Device.Interface.GetIMEI(ref error);
                data.MSISDN = Device.Interface.GetMSISDN(ref error);
                data.ICCID = Device.Interface.GetICCID(ref error);
                data.HWID = Device.Interface.GetDeviceType(ref error);
                data.bActivated = false;
                result = mMaaaWrapper.DataUpdated(data);
            }
            if (result == MaaaWrapper.MaaaResult.Success)
            {
                result = mMaaaWrapper.BeginActivation();
            }
            // Polls once a second while the SIM is still inactive. For example, the sequence
            // InactiveSim, InactiveSimWebsite, Activated ends the loop after three polls. A
            // GetStatus call that fails also ends it.
            while (result == MaaaWrapper.MaaaResult.Success &&
                   (status == MaaaWrapper.MaaaStatus.InactiveSim || status == MaaaWrapper.MaaaStatus.InactiveSimWebsite))
            {
                Thread.Sleep(1000);
                result = mMaaaWrapper.GetStatus(ref status);
            }

            MbmFramework.Debug.Log(Severity.Info, "MAAA SIM activation ended (result {0}, status {1})", result, status);
            mMaaaWrapper.EndActivation();
            mMaaaWrapper.TerminateSession();

            lock (mLock)
            {
                // Only an Activated status gives Connected; a failed step or any other final
                // status gives Disconnected.
                mState = status == MaaaWrapper.MaaaStatus.Activated ? MaaaSimActivationStates.Connected : MaaaSimActivationStates.Disconnected;
            }

            // Show the modem's own connection state again.
            ConnectionComponent.Instance.SyncronizeComponent();
        }
    }
}
