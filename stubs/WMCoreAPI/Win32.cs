// Stand-in for WMCoreAPI.Lib (the WMCore native helper library, not part of this source): the Win32
// constants the SMS utility uses when it plays the new-SMS sound with winmm PlaySound.

namespace WMCoreAPI.Lib
{
    public static class Win32
    {
        /// <summary>
        /// Flags of winmm PlaySound.
        /// </summary>
        public enum PlaySoundOptions : long
        {
            SND_ASYNC = 0x0001
        }
    }
}
