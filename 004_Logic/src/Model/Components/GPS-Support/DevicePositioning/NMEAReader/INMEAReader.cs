using Calvalin.Mbm.Framework;

namespace Calvalin.Mbm.ModelComponent
{
    /// <summary>
    /// Position values are exposed as strings, so units and formatting are fixed by the
    /// implementation. Callers must parse them before doing any arithmetic. IsOpen, NmeaLog and
    /// NmeaOutputPort are read-only; the rest have setters.
    /// </summary>
    internal interface INMEAReader: IModelComponent
    {
        /// <summary>
        /// Gets or sets the altitude.
        /// </summary>
        /// <value>The altitude.</value>
        string Altitude { get; set; }

        /// <summary>
        /// Gets or sets the course.
        /// </summary>
        /// <value>The course.</value>
        string Course { get; set; }

        /// <summary>
        /// Gets or sets the time.
        /// </summary>
        /// <value>The time.</value>
        string GPSTime { get; set; }

        /// <summary>
        /// Gets or sets the horizontal dilution.
        /// </summary>
        /// <value>The horizontal dilution.</value>
        string HorizontalDilution { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is open.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is open; otherwise, <c>false</c>.
        /// </value>
        bool IsOpen { get; }


        /// <summary>
        /// Gets or sets the latitude.
        /// </summary>
        /// <value>The latitude.</value>
        string Latitude { get; set; }

        /// <summary>
        /// Gets or sets the longitud.
        /// </summary>
        /// <value>The longitud.</value>
        string Longitud { get; set; }

        /// <summary>
        /// Gets the log.
        /// </summary>
        /// <value>The log.</value>
        string NmeaLog { get; }

        /// <summary>
        /// Gets the port name.
        /// </summary>
        /// <value>The port name.</value>
        string NmeaOutputPort { get; }

        /// <summary>
        /// Gets or sets the number of satellites.
        /// </summary>
        /// <value>The number of satellites.</value>
        string NumberOfSatellites { get; set; }

        /// <summary>
        /// Gets or sets the speed.
        /// </summary>
        /// <value>The speed.</value>
        string Speed { get; set; }
    }
}
