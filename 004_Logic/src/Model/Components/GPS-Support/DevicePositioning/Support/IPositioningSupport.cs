/*
 * Declares which GPS features the device supports, as one GpsSupport value plus a flag for each
 * feature. HasSynchronizedWithWmCore is read-only, and SynchronizedWithWmCore is the event that
 * goes with it.
 */
using System;
using Calvalin.Mbm.Framework;
using Calvalin.MBM;

namespace Calvalin.Mbm.ModelComponent
{
    internal interface IPositioningSupport: IModelComponent
    {
        /// <summary>
        /// Fires when the software has syncdata is recived.
        /// </summary>
        event EventHandler SynchronizedWithWmCore;

        GpsSupport GpsSupport { get; set; }

        bool IsAutoSensingSupported { get; set; }
        bool IsGpsSupported { get; set; }
        bool IsPgpsSupported { get; set; }
        bool IsLtoSupported { get; set; }
        bool IsSingleShotSupported { get; set; }
        bool IsSuplSupported { get; set; }
        bool IsSupportingAssistedGps { get; set; }
        bool HasSynchronizedWithWmCore { get; }
    }
}
