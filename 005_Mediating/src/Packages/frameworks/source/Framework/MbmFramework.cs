/*
 * Static access point that hands out one shared instance of each framework service, creating it
 * the first time its property is read. Thread, Registry, Process, FileSystem, Debug, Native and
 * Profile can be replaced through a setter, and assigning null makes the next read build a fresh
 * default instance. Data, Messaging and Text have no setter, so the instance created on first read
 * is kept. FileSystem and Debug are internal, so only this assembly reaches them; the settings and
 * text classes, for example, log through Debug.
 */
namespace Calvalin.Mbm
{
    public static class MbmFramework
    {
        /// <summary>
        /// Backing fields start null and are filled by the getter on first read or by a setter.
        /// </summary>
        private static Threading.IThreadManager mThread = null;
        private static MbmSystem.IRegistryManager mRegistry = null;
        private static ProcessManager mProcess;

        private static FileSystem.IFileSystemManager mFileSystem = null;
        private static Debug.IMbmDbg mDebug = null;
        private static Native.NativeManager mNative = null;
        private static Profile.MbmProfile mProfile = null;
        private static DataAccess.MbmDataAccess mData = null;
        private static Messaging.MbmMessaging mMessaging = null;
        private static Text.MbmText mText = null;

        public static Threading.IThreadManager Thread
        {
            get
            {
                // The first read creates the default manager, and every later read returns that
                // same object until a setter replaces it.
                if (mThread == null)
                {
                    mThread = new Threading.ThreadManager();
                }
                return mThread;
            }
            set { mThread = value; }
        }

        public static MbmSystem.IRegistryManager Registry
        {
            get
            {
                if (mRegistry == null)
                {
                    mRegistry = new MbmSystem.RegistryManager();
                }
                return mRegistry;
            }
            set { mRegistry = value; }
        }

        public static ProcessManager Process
        {
            get
            {
                if (mProcess == null)
                {
                    mProcess = new ProcessManager();
                }
                return mProcess;
            }
            set { mProcess = value; }
        }

        internal static FileSystem.IFileSystemManager FileSystem
        {
            get
            {
                if (mFileSystem == null)
                {
                    mFileSystem = new FileSystem.FileSystemManager();
                }
                return mFileSystem;
            }
            set { mFileSystem = value; }
        }

        internal static Debug.IMbmDbg Debug
        {
            get
            {
                if (mDebug == null)
                {
                    mDebug = new Debug.MbmDbg();
                }
                return mDebug;
            }
            set { mDebug = value; }
        }

        public static Native.NativeManager Native
        {
            get
            {
                if (mNative == null)
                {
                    mNative = new Native.NativeManager();
                }
                return mNative;
            }
            set { mNative = value; }
        }

        public static Profile.MbmProfile Profile
        {
            get
            {
                if (mProfile == null)
                {
                    mProfile = new Profile.MbmProfile();
                }
                return mProfile;
            }
            set { mProfile = value; }
        }
        /// <summary>
        /// With no setter, the instance created on first read is the only one this property ever
        /// returns.
        /// </summary>
        public static DataAccess.MbmDataAccess Data
        {
            get
            {
                if (mData == null)
                {
                    mData = new DataAccess.MbmDataAccess();
                }
                return mData;
            }
        }

        public static Messaging.MbmMessaging Messaging
        {
            get
            {
                if (mMessaging == null)
                {
                    mMessaging = new Messaging.MbmMessaging();
                }
                return mMessaging;
            }
        }

        public static Text.MbmText Text
        {
            get
            {
                if (mText == null)
                {
                    mText = new Text.MbmText();
                }
                return mText;
            }
        }

        /// <summary>
        /// Only the thread and registry managers are disposed, and only if they were already
        /// created, so this call never triggers a lazy creation. The fields keep their references
        /// afterwards, so a later read returns the disposed instance, not a new one.
        /// </summary>
        public static void Dispose()
        {
            if(mThread != null)
            {
                mThread.Dispose();
            }

            if(mRegistry != null)
            {
                mRegistry.Dispose();
            }
        }
    }
}
