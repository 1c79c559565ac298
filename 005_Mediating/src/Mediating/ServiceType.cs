/*
 * Serializable network service types with explicit values 0 to 8, so the numbers stay fixed if
 * members move; the other names alias them.
 */
using System;

namespace Calvalin.MBM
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
        LTE=8,
        NONE = None,
        NoService = None,
        HSDPA_HSUPA_HSPA_PLUS_OLD = Unknown,
        HSDPA = Hsdpa,
        W_CDMA = Umts,
        GPRS = Gprs,
        EDGE = Edge,
        HSDPA_HSUPA = ThreeG,
        HSDPA_HSUPA_HSPA_PLUS = HspaPlus,
    }
}
