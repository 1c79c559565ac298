/*
 * Reports whether a WWAN wireless device is present, read live from hpCasl, with a mock whose
 * value tests set.
 */
namespace Calvalin.Mbm.ModelComponent
{
    internal class HpCaslCommunication : IHpCaslCommunication
    {
        public bool WirelessWwanPresent
        {
            get { return hpCasl.Wireless.WWAN.Present; }
        }
    }

    internal class HpCaslCommunicationMock : IHpCaslCommunication
    {
        public bool WirelessWwanPresent { get; set; }
    }
}
