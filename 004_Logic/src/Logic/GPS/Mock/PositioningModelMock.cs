/*
 * Supplies a positioning model that hands out the shared message, customization, style and
 * component objects but does none of the startup, background or shutdown work. Every component
 * getter asks ModelComponentFactory on each read, so this class keeps no component references and
 * no state apart from the ModelEvent subscribers. CheckIfTheApplicationShouldStart,
 * InitializeBackground, PostRun and Dispose can be called in any order with no effect beyond the
 * returned true.
 */
using Calvalin.Mbm.Positioning.Style;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.MbmSystem;
using Calvalin.Mbm.ModelComponent;

namespace Calvalin.Mbm.Model.Mock
{
    internal class PositioningModelMock : IPositioningModel
    {
        #region IModel Members

        public GpsMessage Message
        {
            get { return MbmPresentation.MbmMessage.PositioningMessage; }
        }

        public GPSCustomization Customization
        {
            get { return MbmPresentation.Customization.Positioning; }
        }

        public PositioningStyle Style
        {
            get { return MbmPresentation.MbmStyle.PositioningStyle; }
        }

        public ISystemComponent MbmSystem
        {
            get { return ModelComponentFactory.GetInstance<ISystemComponent>(); }
        }

        public IDeviceComponent Device
        {
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }

        public INMEAReader NMEAReader
        {
            get { return ModelComponentFactory.GetInstance<INMEAReader>(); }
        }

        public IPositioningControl Control
        {
            get { return ModelComponentFactory.GetInstance<IPositioningControl>(); }
        }

        public IPositioningSupport Support
        {
            get { return ModelComponentFactory.GetInstance<IPositioningSupport>(); }
        }

        public IPositioningUserState UserState
        {
            get { return ModelComponentFactory.GetInstance<IPositioningUserState>(); }
        }

        public IGpsConfigObject Configuration
        {
            get { return ModelComponentFactory.GetInstance<IGpsConfigObject>(); }
        }

        public IDeviceCertification CertificatEventHandler
        {
            get { return ModelComponentFactory.GetInstance<IDeviceCertification>(); }
        }

        public ISuplEventHandler NotificationEventHandler
        {
            get { return ModelComponentFactory.GetInstance<ISuplEventHandler>(); }
        }

        

        /// <summary>
        /// Returns true unconditionally, so no single-instance check is made and startup is never
        /// refused.
        /// </summary>
        public bool CheckIfTheApplicationShouldStart()
        {
            return true;
        }

        public void PostRun()
        {
        }

        /// <summary>
        /// Left empty, so the components read through the getters are returned as the factory holds
        /// them, never initialized by this class.
        /// </summary>
        public void InitializeBackground()
        {
        }
        #endregion

        public event ModelEventHandler ModelEvent;

        /// <summary>
        /// Raises ModelEvent with this object as sender and the given name wrapped in
        /// ModelEventArgs; with no subscribers the null check makes the call do nothing.
        /// </summary>
        public void FireModelEvent(string name)
        {
            if (ModelEvent != null)
            {
                ModelEvent(this, new ModelEventArgs(name));
            }
        }

        #region IModel Members

        public void Dispose()
        {
        }

        #endregion
    }
}
