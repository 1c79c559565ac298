using System;
using Calvalin.Mbm.Framework.Gui.Command;
using Calvalin.Mbm.Message;
using Calvalin.MBM;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Presentation.Utility;

namespace Calvalin.Mbm.ModelComponent.Mock
{
    /// <summary>
    /// GpsMode and GpsStatus are the only real inputs of this mock. The status strings, flags and
    /// button text below are all derived from them on every read.
    /// </summary>
    public class PositioningControlMock : ModelComponentBase, IPositioningControl
    {
        private GpsMessage Message
        {
            get
            {
                return MbmPresentation.MbmMessage.PositioningMessage;
            }
        }
        private GPSAgpsStatus mGpsAgpsStatus;

        /// <summary>
        /// Gets or sets the GPS AGPS status.
        /// </summary>
        /// <value>The GPS AGPS status.</value>
        public GPSAgpsStatus GpsAgpsStatus
        {
            get { return mGpsAgpsStatus; }
            set
            {
                mGpsAgpsStatus = value;
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => GpsAgpsStatus));
            }
        }

        /// <summary>
        /// Gets the gps GUI current mode.
        /// </summary>
        /// <value>The gps GUI current mode.</value>
        public string GpsGuiCurrentModeString
        {
            get
            {
                // Off, and any mode not listed here such as PGPS, gives an empty string. LTO and
                // SUPL both show the Assisted text.
                string ret = string.Empty;
                switch (m_gpsMode)
                {
                    case GPSMode.Off:
                        ret = string.Empty;
                        break;
                    case GPSMode.Standalone:
                        ret = Message.Standalone;
                        break;
                    case GPSMode.LTO:
                    case GPSMode.SUPL:
                        ret = Message.Assisted;
                        break;
                }

                return ret;
            }
            // The setter ignores its value, because the text comes only from the mode.
            set
            { }
        }

        /// <summary>
        /// Gets the gps GUI position status.
        /// </summary>
        /// <value>The gps GUI position status.</value>
        public string GpsGuiPositionStatusString
        {
            get
            {
                string ret = string.Empty;

                // GpsOnPosFix leaves the empty string, so only the off and no-fix states show text
                // here.
                switch (m_gpsStatus)
                {
                    case GPSStatus.GpsOff:
                        ret = Message.GpsTurnedOff;
                        break;
                    case GPSStatus.GpsOnNoFix:
                        ret = Message.NoFix;
                        break;
                    case GPSStatus.GpsOnPosFix:
                        break;
                }

                return ret;
            }
            set
            { }
        }

        private string mGpsGuiStatusString;

        /// <summary>
        /// Gets or sets the gps GUI status string.
        /// </summary>
        /// <value>The gps GUI status string.</value>
        public string GpsGuiStatusString
        {
            get
            {
                // The text is computed from m_gpsStatus on every read. A status not listed gives
                // an empty string.
                string ret = string.Empty;
                switch (m_gpsStatus)
                {
                    case GPSStatus.GpsOff:
                        ret = Message.GpsTurnedOff;
                        break;
                    case GPSStatus.GpsOnNoFix:
                        ret = Message.Searching;
                        break;
                    case GPSStatus.GpsOnPosFix:
                        ret = Message.LockedAndTracking;
                        break;
                }
                return ret;
            }
            set
            {
                mGpsGuiStatusString = value;
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => GpsGuiStatusString));
            }
        }

        private GPSMode m_gpsMode;

        /// <summary>
        /// Gets or sets the GPS mode.
        /// </summary>
        /// <value>The GPS mode.</value>
        public GPSMode GpsMode
        {
            get { return m_gpsMode; }
            // Raises notifications by name for the properties listed here. A new property that
            // depends on the mode must have its name added, or bindings will not refresh.
            set
            {
                m_gpsMode = value;
                FirePropertyChanged("StartStopGpsButtonText");
                FirePropertyChanged("GpsGuiCurrentModeString");
                FirePropertyChanged("GpsGuiCurrentModeFallbackString");
                FirePropertyChanged("IsGpsStarted");
                FirePropertyChanged("ChoseStandaloneOrAssisted");
            }
        }

        private GPSStatus m_gpsStatus;

        /// <summary>
        /// Gets or sets the GPS status.
        /// </summary>
        /// <value>The status.</value>
        public GPSStatus GpsStatus
        {
            get { return m_gpsStatus; }
            // Notifies every status-dependent property by name on each assignment, changed or not.
            // A new property that depends on the status must be added to this list.
            set
            {
                m_gpsStatus = value;
                FirePropertyChanged("IsStartingGps");
                FirePropertyChanged("GpsGuiStatusString");
                FirePropertyChanged("HasPositionFixSaved");
                FirePropertyChanged("IsSearching");
                FirePropertyChanged("IsOff");
                FirePropertyChanged("IsLockedAndTracking");
                FirePropertyChanged("GpsGuiPositionStatusString");
                FirePropertyChanged("IsGpsStarted");
            }
        }

        private GpsTemperatureStatus mGpsTempStatus;
        /// <summary>
        /// Gets or sets the GPS temp status.
        /// </summary>
        /// <value>The GPS temp status.</value>
        public GpsTemperatureStatus GpsTempStatus
        {
            get { return mGpsTempStatus; }
            set
            {
                mGpsTempStatus = value;
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => GpsTempStatus));
            }
        }

        /// <summary>
        /// Determines whether [is locked and tracking].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is locked and tracking]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsLockedAndTracking { get { return GpsStatus == GPSStatus.GpsOnPosFix; } }

        private bool m_hasPositionFixSaved = false;
        /// <summary>
        /// Gets or sets a value indicating whether this instance has a saved position fix.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this position fix saved; otherwise, <c>false</c>.
        /// </value>
        public bool HasPositionFixSaved
        {
            get { return m_hasPositionFixSaved; }
            set
            {
                // Unlike the other setters, this one raises its notification only when the value
                // actually changes.
                if (m_hasPositionFixSaved != value)
                {
                    m_hasPositionFixSaved = value;
                    FirePropertyChanged("HasPositionFixSaved");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the GPS is started.
        /// </summary>
        /// <value><c>true</c> if running; otherwise, <c>false</c>.</value>
        public bool IsGpsStarted
        {
            // Any status other than GpsOff counts as started, including the no-fix state.
            get { return GpsStatus != GPSStatus.GpsOff; }
            // The setters of the derived flags ignore their values, because their state comes only
            // from GpsStatus.
            set { }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is off.
        /// </summary>
        /// <value><c>true</c> if this instance is off; otherwise, <c>false</c>.</value>
        public bool IsOff
        {
            get { return GpsStatus == GPSStatus.GpsOff; }
            set { }
        }

        private bool mIsSearching;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is searching.
        /// </summary>
        /// <value><c>true</c> if this instance is searching; otherwise, <c>false</c>.</value>
        public bool IsSearching
        {
            get { return mIsSearching; }
            set 
            { 
                mIsSearching = value;
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => IsSearching)); 
            }
        }

        bool mIsStartingGps;
        /// <summary>
        /// Get or set value indicating when Gps is starting.
        /// </summary>
        /// <value><c>true</c> if this instance is starting GPS; otherwise, <c>false</c>.</value>
        public bool IsStartingGps
        {
            get { return mIsStartingGps; }
            set     
            {
                mIsStartingGps = value;
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => IsStartingGps)); 
            } 
        }

        /// <summary>
        /// Gets or sets the start stop GPS button text.
        /// </summary>
        /// <value>The start stop GPS button text.</value>
        public string StartStopGpsButtonText
        {
            get
            {
                // Shows Stop for every status except GpsOff.
                return IsGpsStarted ? Message.BtnStop : Message.BtnStart;
            }
            set { }
        }

        /// <summary>
        /// Gets a value indicating whether [mob property can execute].
        /// </summary>
        /// <value><c>true</c> if [mob property can execute]; otherwise, <c>false</c>.</value>
        protected override bool mCanExecute
        {
            get { return true; }
        }

        /// <summary>
        /// Handles the command execute.
        /// </summary>
        /// <param name="message">The message.</param>
        protected override void HandleCommandExecute(string message)
        {
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        public override void InitializeComponent()
        {
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public override void Dispose()
        {
        }
    }
}
