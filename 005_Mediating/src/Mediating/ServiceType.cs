using System;

namespace Calvalin.Mbm.Modem.Definitions
{
    [Serializable]
    public enum ServiceType
    {
        None=0,
        Unknown=1,
        Hsdpa=2,
        Umts=3,
        Gprs=4,
        Edge=5,
        ThreeG=6,
        HspaPlus=7,
        LTE=8
    }
}
