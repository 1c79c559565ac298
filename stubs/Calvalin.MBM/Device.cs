// Stand-in for the modem's device API (Calvalin.MBM, the device's own library, not part of this source):
// the entry point. The components get the modem with Device.GetDeviceInterface(true); here that is one
// stand-in modem held in memory for the whole process.

namespace Calvalin.MBM
{
    public static class Device
    {
        private static readonly object mLock = new object();
        private static ModemStandIn mStandIn;

        /// <summary>
        /// Gets the device interface; with createIfNeeded the modem is created on the first call.
        /// </summary>
        public static IDevice GetDeviceInterface(bool createIfNeeded)
        {
            lock (mLock)
            {
                if (mStandIn == null && createIfNeeded)
                {
                    mStandIn = new ModemStandIn(new ModemStandInSettings());
                }

                return mStandIn;
            }
        }

        /// <summary>Stand-in only: the modem behind GetDeviceInterface, for tests and runs.</summary>
        public static ModemStandIn StandIn
        {
            get { return (ModemStandIn)GetDeviceInterface(true); }
        }
    }
}
