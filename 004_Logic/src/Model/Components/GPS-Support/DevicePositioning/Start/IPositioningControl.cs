/*
 * Declares GPS start and status state. It holds enum values for mode, status, assisted status and
 * temperature, matching display strings for the GUI, and flags for the start sequence.
 * IsLockedAndTracking is read-only, unlike every other flag here.
 */
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Framework;
using Calvalin.MBM;

namespace Calvalin.Mbm.ModelComponent
{
    internal interface IPositioningControl: IModelComponent
    {
        GPSAgpsStatus GpsAgpsStatus { get; set; }
        
        string GpsGuiCurrentModeString { get; set; }
        string GpsGuiPositionStatusString { get; set; }
        string GpsGuiStatusString { get; set; }
        
        GPSMode GpsMode { get; set; }
        GPSStatus GpsStatus { get; set; }
        GpsTemperatureStatus GpsTempStatus { get; set; }
        
        bool HasPositionFixSaved { get; set; }
        bool IsLockedAndTracking { get;}
        bool IsGpsStarted { get; set; }
        bool IsOff { get; set; }
        bool IsSearching { get; set; }
        bool IsStartingGps { get; set; }

        string StartStopGpsButtonText { get; set; }
    }
}
