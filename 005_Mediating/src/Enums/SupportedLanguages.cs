namespace Calvalin.Mbm.Enums
{
    /// <summary>
    /// Languages of the user interface, in the order of Message.initLookUp. Stored as a number in WMConfiguration.xml.
    /// </summary>
    public enum SupportedLanguages
    {
        AR = 0,
        CHT = 1,
        CHS = 2,
        CS = 3,
        DE = 4,
        DA = 5,
        EN = 6,
        ES = 7,
        FI = 8,
        FR = 9,
        EL = 10,
        HR = 11,
        HU = 12,
        IT = 13,
        JA = 14,
        KO = 15,
        NL = 16,
        NO = 17,
        PTBR = 18,
        PL = 19,
        PT = 20,
        RO = 21,
        RU = 22,
        SK = 23,
        SV = 24,
        TH = 25,
        TR = 26,
        HE = 27,
        SL = 28,

        English = EN,

        // No language saved or supported: every caller falls back to English, and
        // Message.GetCurrentLanguage looks up every value, so these carry no value of their own.
        none = EN,
        NotSupported = EN,
    }
}
