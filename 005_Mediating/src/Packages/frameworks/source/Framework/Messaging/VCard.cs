namespace Calvalin.Mbm.Messaging
{
    /// <summary>
    /// A contact read from a vCard sent as an SMS.
    /// </summary>
    public class VCard
    {
        public string Name { get; set; }

        public string MobileNumber { get; set; }

        public string HomeNumber { get; set; }

        public string WorkNumber { get; set; }

        public string OtherNumber { get; set; }
    }
}
