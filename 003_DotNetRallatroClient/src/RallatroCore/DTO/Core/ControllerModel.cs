/*
 * Lists controller and communication-device models as named int identifiers, each pinned to an
 * explicit value, with display text held in a Description attribute. The enum has no Flags
 * attribute, so a variable holds one model and members are compared for equality; a bitwise
 * combination gives an unrelated number, e.g. 200 | 202 = 202, which reads as a single model.
 * Values start at 200 and run with gaps rather than consecutively, so nothing may rely on
 * neighbouring members differing by one.
 */
using System.ComponentModel;

namespace Rallatro.Core
{
    /// <summary>
    /// The underlying type is int, so any int casts to this enum without error; Enum.IsDefined
    /// tells a listed value such as 226 from an unlisted one such as 201, which has no name.
    /// </summary>
    public enum ControllerModel
    {
        /// <summary>
        /// Zero is the default of any uninitialized field or array element of this type, so a model
        /// never assigned reads as Unknown rather than as a real device.
        /// </summary>
        [Description("Неизвестно")]
        Unknown = 0,
        [Description("НБ-2")]
        NB2 = 200,
        [Description("НБ-3")]
        NB3 = 202,
        [Description("OBTEMEX GSM Lite")]
        RallatroGsmLite = 203,
        [Description("Коммуникатор GPRS-485")]
        Gprs_485 = 205,
        [Description("ТБН КСПД-5")]
        Tbn_Kspd5 = 206,
        [Description("ПУЛЬСАР GPRS")]
        PulsarGprs = 207,
        [Description("БАРС-02")]
        Bars02 = 209,
        [Description("OBTEMEX GSM Plus")]
        RallatroGsmPlus = 210,
        [Description("Robustel")]
        Robustel = 212,
        [Description("МПД")]
        MPD = 213,
        [Description("IRZ TC65 Lite")]
        IRZ_TC65_Lite = 214,
        [Description("АССВ-030")]
        ASSV_030 = 215,
        [Description("АСЕВ-040")]
        Asev040 = 216,
        [Description("iRZ ATM2")]
        IrzAtm2 = 217,
        [Description("БАРС-02 (многопортовый)")]
        MultiportBars02 = 218,
        [Description("AnCom RM")]
        AnComRM = 219,
        [Description("ТМК GPRS")]
        TmkGprs = 220,
        [Description("TELEOFIS RX100-R4")]
        RX100R4 = 221,
        [Description("TELEOFIS WRX70x-R4")]
        WRX70xR4 = 222,
        [Description("КАРАТ-902")]
        Karat902 = 223,
        [Description("ПСМ-300")]
        Psm300 = 224,
        /// <summary>
        /// Per its description this member stands for a modem without identification of its own,
        /// yet it has its own fixed value, 225, like the named models.
        /// </summary>
        [Description("GPRS-модем без идентификации")]
        GprsModem = 225,
        [Description("RA300")]
        RA300 = 226,
        [Description("АМ-02")]
        Am02 = 227,
        [Description("Телеметрик 1.1")]
        Telemetric1_1 = 228,
        [Description("МПД-1")]
        MPD1 = 229,
        [Description("АДС99")]
        Ads99 = 230,
        /// <summary>
        /// Values jump here from 230 to 319, and later gaps are wider; changing an existing value
        /// would make any number already saved or sent for it map to a different model or to none.
        /// </summary>
        [Description("TELEOFIS RTU102")]
        RTU102 = 319,
        [Description("Меркурий 228")]
        Mercury228 = 342,
        [Description("КСИТАЛ GSM-12T")]
        Gsm12T = 343,
        [Description("USR-TCP232-T24")]
        UsrTcp232T24 = 354,
        [Description("USR-GPRS232-701")]
        UsrGprs232701 = 355,
        [Description("К-105")]
        K105 = 358,
        [Description("USR-GPRS232-730")]
        UsrGprs232730 = 370,
        /// <summary>
        /// This description and two later ones (413 and 654) share the same leading text and differ
        /// only in the parenthetical part, which is what tells them apart in a list of
        /// descriptions.
        /// </summary>
        [Description("ПУЛЬСАР GPRS (2-х канальный) (Пульсар2 GPRS)")]
        Pulsar2Gprs = 374,
        [Description("МУР 1001.9 GSM/GPRS TLT")]
        Mur1001_9GsmGprsTlt = 376,
        [Description("SprutNet PRO BGS2")]
        ProBgs2 = 377,
        [Description("RALLATRO-ETH")]
        RallatroEth = 386,
        /// <summary>
        /// Unlike every other member of the enum, this one carries no Description attribute, so a
        /// reflection lookup of that attribute finds nothing for it.
        /// </summary>
        Sophrosyne = 390,
        [Description("Ресурс")]
        Resource = 394,
        [Description("Милур 107")]
        Milur107 = 398,
        [Description("Милур 307")]
        Milur307 = 405,
        [Description("ПУЛЬСАР GPRS (2-х канальный) (Пульсар_GPRS_V2)")]
        PulsarGprsV2 = 413,
        [Description("TELEOFIS ER108-L(R)4U2 (TELEOFIS)")]
        Er108LR4U2 = 415,
        /// <summary>
        /// The description repeats the model text used for value 222 with a suffix in parentheses;
        /// the two stay separate members with separate values.
        /// </summary>
        [Description("TELEOFIS WRX70x-R4 (TELEOFIS)")]
        WRX70xR4Teleofis = 447,
        [Description("OBTEMEX GSM Energy")]
        RallatroGsmEnergy= 455,
        [Description("USR-TCP232-410S")]
        UsrTcp232410S = 475,
        [Description("iRZ ATM21")]
        IrzAtm21 = 499,
        /// <summary>
        /// From here four members name two meter models in two protocol variants each (501 and 502,
        /// then 508 and 509), so one device model maps to two identifiers depending on protocol.
        /// </summary>
        [Description("СЕ 208 СПОДЭС/DLMS")]
        Se208Spodes = 501,
        [Description("СЕ 308 СПОДЭС/DLMS")]
        Se308Spodes = 502,
        [Description("RTU602 (Аналитика)")]
        Rtu602Analytics = 505,
        [Description("СЕ 208 IEC")]
        Se208Iec = 508,
        [Description("СЕ 308 IEC")]
        Se308Iec = 509,
        [Description("TELEOFIS RTU602")]
        Rtu602 = 511,
        [Description("EL-2100")]
        El2100 = 514,
        [Description("OBTEMEX ETHERNET 2.0")]
        RallatroEthernet2 = 518,
        [Description("TELEOFIS RX600-R2")]
        Rx600R2 = 543,
        [Description("iRZ ATM31")]
        IrzAtm31 = 544,
        [Description("OBTEMEX МС-Т")]
        RallatroMsT = 598,
        [Description("Пульсар IoT")]
        PulsarIot = 604,
        [Description("Аксиома-03")]
        Aksioma3 = 620,
        [Description("M1")]
        M1 = 624, 
        [Description("OBTEMEX СИ-4NB")]
        RallatroSi4Nb = 627,
        [Description("OBTEMEX АРТ")]
        RallatroArt = 628,
        [Description("OBTEMEX АРД")]
        RallatroArd = 629,
        [Description("OBTEMEX MNB")]
        RallatroMnb = 650,
        [Description("ПУЛЬСАР GPRS (3-х канальный) (Пульсар_GPRS_V3)")]
        PulsarGprsV3 = 654,
        [Description("i-prom.1")]
        IProm1 = 658,
        [Description("USR-DR302")]
        UsrDr302 = 670,
        [Description("СЕ207 R7")]
        Se207R7 = 676,
        [Description("СЕ307 R34")]
        Se307R34 = 677,
        [Description("OBTEMEX АРС")]
        RallatroArs = 684,
        [Description("USR-G771-E")]
        UsrG771E = 685,
        [Description("USR-TCP232-302")]
        UsrTcp232302 = 686,
        [Description("USR-TCP232-304")]
        UsrTcp232304 = 687,
        [Description("USR-TCP232-306")]
        UsrTcp232306 = 688,
        [Description("ЭСКО-Терра М")]
        EscoTerraM = 690,
        [Description("EL-3100")]
        El3100 = 691,
        [Description("VT.WRM")]
        VtWrm = 693,
        [Description("UGS 500")]
        Ugs500 = 717,
        [Description("TELEOFIS RTU820")]
        Rtu820 = 723,
        [Description("TELEOFIS RTU810")]
        Rtu810 = 724,
        [Description("TELEOFIS WRX1108-L8U")]
        Wrx1108L8U = 740,
        [Description("TELEOFIS WRX1108-R8U")]
        Wrx1108R8U = 741,
        [Description("TELEOFIS WRX1168-L8U")]
        Wrx1168L8U = 742,
        [Description("TELEOFIS WRX1168-R8U")]
        Wrx1168R8U = 743,
        [Description("TELEOFIS WRX1008-R4U")]
        Wrx1008R4U = 757,
        [Description("УМ-31 SMART")]
        Um31Smart = 762,
        [Description("OBTEMEX GSM Mini")]
        RallatroGsmMini = 764,
        [Description("iRZ ATM42")]
        IrzAtm42 = 767,
        [Description("УМ-40 SMART")]
        Um40Smart = 769,
        [Description("TELEOFIS WRX708-R8UB")]
        Wrx708R8Ub = 773,
        /// <summary>
        /// The last member, 774, is the highest value; the trailing comma after it is legal C# and
        /// lets a new member be appended without touching this line.
        /// </summary>
        [Description("TELEOFIS WRX768-R8UB")]
        Wrx768R8Ub = 774,

    }
}
