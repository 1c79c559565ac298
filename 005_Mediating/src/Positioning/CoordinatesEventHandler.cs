/*
 * Event callback receiving latitude and longitude as strings.
 */
namespace Calvalin.Mbm.Positioning
{
    public delegate void CoordinatesEventHandler(string latitude, string longitude);
}
