using Calvalin.Mbm.Debug;

namespace Calvalin.Mbm.MbmApplication
{
    /// <summary>
    /// Unblocks a PUK-blocked SIM from the command line (WirelessManager unblock &lt;puk&gt; &lt;new pin&gt;),
    /// without a window.
    /// </summary>
    internal static class Unblocker
    {
        /// <summary>
        /// Verifies the PUK and sets the new PIN.
        /// </summary>
        /// <returns>The modem's result code, 0 on success.</returns>
        public static int Unblock(string puk, string newPin)
        {
            Calvalin.MBM.IDevice device = Calvalin.MBM.Device.GetDeviceInterface(true);
            int result = device.Open();
            if (result == 0)
            {
                result = device.SIMVerify(Calvalin.MBM.SimUnlockType.CODE_PUK, newPin, puk);
                device.Close();
            }

            MbmFramework.Debug.Log(Severity.Trace, "Unblock result: {0}", result);
            return result;
        }
    }
}
