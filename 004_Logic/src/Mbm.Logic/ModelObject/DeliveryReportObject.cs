using System;
using System.Xml.Linq;


namespace Calvalin.Mbm.ModelObject
{
    /// <summary>
    /// Contains information of a sent SMS message, including timestamp and a SMSObject containing information
    /// </summary>
    public class DeliveryReportObject : ModelObjectBase
    {
        /// <summary>
        /// The time when the message was received
        /// </summary>
        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// Creates an empty instance of the object
        /// </summary>
        public DeliveryReportObject() : base() { }
        /// <summary>
        /// Initializes the object with the values from the specified xml element
        /// </summary>
        /// <param name="xml">The xml element to initialize the object values from</param>
        public void Init(XElement xml)
        {
            if (xml != null)
            {
                try
                {
                    // TimeStamp is stored as DateTime ticks, matching ToXmlElement. A missing
                    // element, non-numeric text or out-of-range ticks all throw and end up in the
                    // catch.
                    TimeStamp = new DateTime(long.Parse(xml.Element("TimeStamp").Value));
                }
                catch
                {
                    // Any parse failure yields DateTime.MinValue instead of propagating. A null
                    // xml leaves TimeStamp as it was.
                    TimeStamp = new DateTime();
                }
            }
        }
        /// <summary>
        /// Creates a XML element representating the object
        /// </summary>
        /// <returns>An XML element representing the object</returns>
        internal XElement ToXmlElement()
        {
            // Writes Ticks so Init reads back the same instant. Kind is not stored, and Init
            // always produces Unspecified.
            var deliveryReport = new XElement("DeliveryReport",
                       new XElement("TimeStamp", this.TimeStamp.Ticks)
                       );
            return deliveryReport;
        }

        protected override bool mCanExecute { get { return true; } }
        protected override void HandleCommandExecute(string message)
        {
            // No implementation
        }
    }
}
