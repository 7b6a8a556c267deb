namespace Zalvimex.Core.Entities
{
    /// <summary>
    /// Members are not in numeric order and the numbers have gaps, so a new member needs a value
    /// that no other member uses.
    /// </summary>
    public enum VendorProtocol
    {
        ZalviMexSbData = 0,
        DaktronicsV3 = 1,
        Fairplay = 2,
        Nevco_PIC55AA = 3,
        ElectroMechV2 = 4,
        /// <summary>
        /// This is the main Daktronics 4000 config
        /// </summary>
        DaktronicsPublic = 5,
        DaktronicsAllSportsCG = 6,
        FairplayMp69_PIC55AA = 7,
        Varsity = 8,
        OES = 9,
        SpectrumV2W = 12,
        AllAmericanModel8000 = 14,
        /// <summary>
        /// This is the main AllAmerican config
        /// </summary>
        AllAmericanModel3000 = 24,
        Bodet = 15,
        SpectrumV2E = 16,
        SpectrumV2 = 17,
        Daktronics4000_PIC55AA = 18,
        Eversan = 19,
        SwissTiming = 20,
        Tissot = 21,
        /// <summary>
        /// This is the main Fairplay config
        /// </summary>
        FairplayProline = 22,
        VarsityGen2 = 23,
        EversanV2 = 27,
        FarmTek = 30,
        Nautronic = 31,
        Funtronix = 32,
        Favero = 33,
        EversanModel9364 = 34,
        EversanModel9775_9664 = 35,
        Stramatel = 40,
        SwissTimingTP = 41,
        /// <summary>
        /// This is the main Uno config
        /// </summary>
        Uno = 42,
        Scoretec = 43,
        PannoneScore = 44,
        MacFinish = 45,
        HamiltonDigital = 46,
        Daktronics4000V2 = 47,
        ColoradoTiming = 48,
        ColoradoTimingV2 = 49,
        /// <summary>
        /// This is the Compulink Basic config
        /// </summary>
        Compulink = 50,
        Anatec = 51,
        Alge = 52,
        /// <summary>
        /// Its value is 25, which sits among the lower numbers though the member is listed here;
        /// check the numbers, not the list position, before adding a value.
        /// </summary>
        AlgeTimingCKN = 25,
        VirtualBot = 53,
        Westerstrand = 54,
        Westerstrand200 = 58,
        ViewAll = 55,
        Fairplay_PIC55AA = 56,
        NautronicNg08 = 57,
        AllAmericanModel9000 = 140,
        FairplayMP80 = 150,
        AnatecWireless = 251,
        
        #region New Zalvimex Api v3
        
        /// <summary>
        /// Harris Time e.g Basketball, Hockey
        /// </summary>
        HarrisTime = 13,
        /// <summary>
        /// Bertelle e.g Basketball
        /// </summary>
        Bertelle = 10,
        /// <summary>
        /// ELAK Engineering e.g Basketball
        /// </summary>
        ElakEmk = 11,
        /// <summary>
        /// Daktronics 7000 e.g Baseball
        /// </summary>
        MajorDisplay = 26,
        /// <summary>
        /// Mondo Electronic e.g Basketball
        /// </summary>
        Mondo = 28,
        /// <summary>
        /// Cuma e.g Basketball
        /// </summary>
        Cuma = 29,
        /// <summary>
        /// Skorled e.g Basketball
        /// </summary>
        Skorled = 36,
        /// <summary>
        /// LGR e.g Basketball
        /// </summary>
        LGR = 37,
        /// <summary>
        /// Prospecta e.g Basketball
        /// </summary>
        Prospecta = 38,
        /// <summary>
        /// Nisasport TV e.g Basketball
        /// </summary>
        NisasportTv = 39,
        /// <summary>
        /// Essecappa Spa e.g Basketball
        /// </summary>
        ESK = 59,
        /// <summary>
        /// AtlasServis CZ e.g Basketball
        /// </summary>
        AtlasServisCZ = 60,
        /// <summary>
        /// Bluevane e.g Basketball
        /// </summary>
        BlueVane = 61,
        /// <summary>
        /// ICast e.g Basketball
        /// </summary>
        ICast = 62,
        /// <summary>
        /// Nisasport e.g Basketball
        /// </summary>
        NisaSport = 63,
        /// <summary>
        /// Baybor e.g Basketball
        /// </summary>
        Baybor = 66,
        /// <summary>
        /// Trackman e.g Baseball
        /// </summary>
        Trackman = 67,
        /// <summary>
        /// Stramatel BE04030 e.g Basketball
        /// </summary>
        StramatelBE04030 = 68,
        /// <summary>
        /// Colosseo e.g Basketball
        /// </summary>
        Colosseo = 69,

        #endregion
    }
}
