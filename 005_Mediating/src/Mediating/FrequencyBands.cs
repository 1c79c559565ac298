namespace Calvalin.Mbm.Modem.Definitions
{
    public enum FrequencyBands
    {
        NoBand,
        Wcdma1,
        Wcdma2,
        Wcdma3,
        Wcdma4,
        Wcdma5,
        Wcdma6,
        Wcdma7,
        Wcdma8,
        Wcdma9,
        Wcdma10,
        GsmGsm850 = 32,
        GsmPgsm900,
        GsmEgsm900,
        GsmDcs1800,
        GsmPcs1900
    }
}
