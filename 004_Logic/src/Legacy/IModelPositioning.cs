using Calvalin.Mbm.ModelComponent;
using Calvalin.Mbm.Positioning.Style;

namespace Calvalin.Mbm.Model
{
    /// <summary>
    /// Collects the positioning components behind one model. IGpsConfigObject, exposed as
    /// Configuration, holds the Mode, Startup and FixInterval settings, so those are reached
    /// through it rather than declared here. Message is a GpsMessage, the same type
    /// IDeviceCertification exposes.
    /// </summary>
    internal interface IPositioningModel: IModel
    {
        ///<summary>
        ///The Message for the model to send to handle events sent from the model.
        ///</summary>
        Message.GpsMessage Message { get; }

        /// <summary>
        /// Gets or sets the style.
        /// </summary>
        /// <value>The style.</value>
        PositioningStyle Style { get; }

        /// <summary>
        /// Gets or sets the customization.
        /// </summary>
        /// <value>The customization.</value>
        Customization.GPSCustomization Customization{get; }

        /// <summary>
        /// Gets or sets the certificate event handler.
        /// </summary>
        /// <value>The certificate event handler.</value>
        IDeviceCertification CertificatEventHandler { get; }

        /// <summary>
        /// Gets or sets the configuration.
        /// </summary>
        /// <value>The configuration.</value>
        IGpsConfigObject Configuration { get; }

        /// <summary>
        /// Gets or sets the control.
        /// </summary>
        /// <value>The control.</value>
        IPositioningControl Control { get; }

        /// <summary>
        /// Gets or sets the device component.
        /// </summary>
        /// <value>The device.</value>
        IDeviceComponent Device { get; }
        
        /// <summary>
        /// Gets the system component.
        /// </summary>
        /// <value>The system component.</value>
        ISystemComponent MbmSystem { get; }

        /// <summary>
        /// Gets or sets the NMEA reader.
        /// </summary>
        /// <value>The NMEA reader.</value>
        INMEAReader NMEAReader { get; }

        /// <summary>
        /// Gets or sets the notification event handler.
        /// </summary>
        /// <value>The notification event handler.</value>
        ISuplEventHandler NotificationEventHandler { get; }

        /// <summary>
        /// Gets or sets the support.
        /// </summary>
        /// <value>The support.</value>
        IPositioningSupport Support { get; }

        /// <summary>
        /// Gets or sets the user state.
        /// </summary>
        /// <value>The user state.</value>
        IPositioningUserState UserState { get; }
    }
}
