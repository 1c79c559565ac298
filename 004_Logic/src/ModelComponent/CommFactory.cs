/*
 * Holds one shared instance each of the web, assembly, thread and HpCasl communication interfaces
 * in static fields. Each getter creates the default implementation when read while its field is
 * null. Each setter replaces the instance that every later reader gets.
 */
namespace Calvalin.Mbm.ModelComponent
{
    static class CommFactory
    {
        static IWebCommunication mWebComm;
        static IAssemblyCommunication mAssemblyComm;
        static IThreadCommunication mThreadComm;
        static IHpCaslCommunication mHpCaslComm;

        /// <summary>
        /// Assigning null makes the next read create a new WebCommunication; the other three
        /// properties behave the same way.
        /// </summary>
        public static IWebCommunication WebComm
        {
            get
            {
                if (mWebComm == null)
                {
                    mWebComm = new WebCommunication();
                }
                return mWebComm;
            }
            set
            {
                mWebComm = value;
            }
        }

        public static IAssemblyCommunication AssemblyComm
        {
            get
            {
                if (mAssemblyComm == null)
                {
                    mAssemblyComm = new AssemblyCommunication();
                }
                return mAssemblyComm;
            }
            set
            {
                mAssemblyComm = value;
            }
        }

        public static IThreadCommunication ThreadComm
        {
            get
            {
                if (mThreadComm == null)
                {
                    mThreadComm = new ThreadCommunication();
                }
                return mThreadComm;
            }
            set
            {
                mThreadComm = value;
            }
        }

        public static IHpCaslCommunication HpCaslComm
        {
            get
            {
                if (mHpCaslComm == null)
                {
                    mHpCaslComm = new HpCaslCommunication();
                }
                return mHpCaslComm;
            }
            set
            {
                mHpCaslComm = value;
            }
        }
    }
}
