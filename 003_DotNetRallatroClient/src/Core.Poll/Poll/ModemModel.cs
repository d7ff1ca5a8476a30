using System.ComponentModel;

namespace Rallatro.Poll
{
    /// <summary>
    /// Модели коммуникационного оборудования.
    /// </summary>
    public enum ModemModel : short
    {
        /// <summary>
        /// Неизвестно (модель устройства не определена).
        /// </summary>
        [Description("Неизвестно")]
        Unknown = 0,

        /// <summary>
        /// Нуль-модем.
        /// </summary>
        [Description("Нуль-модем")]
        NullModem = 1,

        /// <summary>
        /// Стандартный модем.
        /// </summary>
        [Description("Стандартный модем")]
        Generic = 2,

        /// <summary>
        /// IDC.
        /// </summary>
        [Description("IDC-xx14BXL/VR")]
        IDC_XX14 = 3,

        /// <summary>
        /// Sierra Wireless.
        /// </summary>
        [Description("Sierra Wireless (Wavecom)")]
        Wavecom = 4,

        /// <summary>
        /// Siemens.
        /// </summary>
        [Description("Siemens")]
        Siemens = 5,

        /// <summary>
        /// Internet-модем.
        /// </summary>
        [Description("Интернет-модем")]
        Internet = 6,

        /// <summary>
        /// Generic GSM/CSD.
        /// </summary>
        [Description("Стандартный GSM-модем")]
        GenericGSM = 7,

        /// <summary>
        /// Generic GPRS/GSM.
        /// </summary>
        [Description("GPRS-модем без идентификации")]
        GenericGPRS = 8,

        /// <summary>
        /// Gprs485.
        /// </summary>
        [Description("Коммуникатор GPRS-485")]
        GPRS_485 = 9,

        /// <summary>
        /// GPRS-модем с фиксированным портом.
        /// </summary>
        [Description("GPRS-модем с фиксированным портом")]
        FixedPortGprs = 10,

        /// <summary>
        /// ТБН КСПД-5.
        /// </summary>
        [Description("ТБН КСПД-5")]
        TBN_KSPD5 = 11,

        /// <summary>
        /// OBTEMEX GSM Lite.
        /// </summary>
        [Description("OBTEMEX GSM Lite")]
        RallatroGsmLite = 12,

        /// <summary>
        ///  Gprs-Коммуникатор Пульсар.
        /// </summary>
        [Description("ПУЛЬСАР GPRS")]
        PulsarGprs = 13,

        /// <summary>
        /// Gsm-модем TELEOFIS RX100-R.
        /// </summary>
        [Description("TELEOFIS RX10x-R")]
        Rx100R = 14,

        /// <summary>
        /// GSM-модем iRZ.
        /// </summary>
        [Description("IRZ")]
        IRZ = 15,

        /// <summary>
        /// Барс-02 GSM-модем.
        /// </summary>
        [Description("БАРС-02")]
        Bars02 = 16,

        /// <summary>
        /// OBTEMEX-GSM Plus.
        /// </summary>
        [Description("OBTEMEX GSM Plus")]
        RallatroGsmPlus = 17,

        /// <summary>
        /// GPRS-модем Robustel.
        /// </summary>
        [Description("Robustel")]
        Robustel = 19,

        /// <summary>
        /// GSM-модем МПД.
        /// </summary>
        [Description("МПД")]
        MPD = 20,

        /// <summary>
        /// GSM-модем iRZ TC65 Lite
        /// </summary>
        [Description("IRZ TC65 Lite")]
        IRZ_TC65_Lite = 21,

        /// <summary>
        /// GSM-модем АССВ-030.
        /// </summary>
        [Description("АССВ-030")]
        ASSV_030 = 22,

        /// <summary>
        /// GPRS-модем iRZ ATM2
        /// </summary>
        [Description("iRZ ATM2")]
        IrzAtm2 = 23,

        /// <summary>
        /// Многопортовый Барс-02 GSM-модем.
        /// </summary>
        [Description("БАРС-02 (многопортовый)")]
        MultiportBars02 = 24,

        /// <summary>
        /// GPRS-маршрутизатор AnCom RM с режимом интеграции.
        /// </summary>
        [Description("AnCom RM")]
        AnComRM = 25,

        /// <summary>
        /// GPRS-маршрутизатор TELEOFIS RX100-R4 с режимом интеграции.
        /// </summary>
        [Description("TELEOFIS RX100-R4")]
        RX100R4 = 26,

        /// <summary>
        /// GPRS-маршрутизатор TELEOFIS WRX70x-R4 с режимом интеграции.
        /// </summary>
        [Description("TELEOFIS WRX70x-R4")]
        WRX70xR4 = 27,

        /// <summary>
        /// GPRS/Ethernet-маршрутизатор КАРАТ-902 с режимом интеграции.
        /// </summary>
        [Description("КАРАТ-902")]
        Karat902 = 28,

        /// <summary>
        /// GPRS-маршрутизатор ПСМ-300 с режимом интеграции.
        /// </summary>
        [Description("ПСМ-300")]
        Psm300 = 29,

        /// <summary>
        /// GPRS-маршрутизатор RA300 с режимом интеграции.
        /// </summary>
        [Description("RA300")]
        RA300 = 30,

        /// <summary>
        /// GPRS-модем Телеметрик 1.1.
        /// </summary>
        [Description("Телеметрик 1.1")]
        Telemetric1_1 = 31,

        /// <summary>
        /// GPRS-модем МПД-1.
        /// </summary>
        [Description("МПД-1")]
        MPD1 = 32,

        /// <summary>
        /// GPRS-модем АДС99.
        /// </summary>
        [Description("АДС99")]
        ADS99 = 33,

        /// <summary>
        /// IoT-маршрутизатор TELEOFIS RTU102 с режимом интеграции.
        /// </summary>
        [Description("TELEOFIS RTU102")]
        RTU102 = 34,

        /// <summary>
        /// GSM/GPRS-маршрутизатор КСИТАЛ GSM-12T.
        /// </summary>
        [Description("КСИТАЛ GSM-12T")]
        Gsm12T = 35,

        /// <summary>
        /// GPRS-маршрутизатор USR-TCP232-T24 с режимом интеграции.
        /// </summary>
        [Description("USR-TCP232-T24")]
        UsrTcp232T24 = 36,

        /// <summary>
        /// GPRS-маршрутизатор USR-GPRS232-701 с режимом интеграции.
        /// </summary>
        [Description("USR-GPRS232-701")]
        UsrGprs232701 = 37,

        /// <summary>
        /// GPRS-маршрутизатор К-105.
        /// </summary>
        [Description("К-105")]
        K105 = 38,

        /// <summary>
        /// GPRS-маршрутизатор USR-GPRS232-730 с режимом интеграции.
        /// </summary>
        [Description("USR-GPRS232-730")]
        UsrGprs232730 = 39,

        /// <summary>
        /// GPRS-маршрутизатор МУР 1001.9 GSM/GPRS TLT с режимом интеграции.
        /// </summary>
        [Description("МУР 1001.9 GSM/GPRS TLT")]
        Mur1001_9GsmGprsTlt = 40,

        /// <summary>
        /// SprutNet PRO BGS2
        /// </summary>
        [Description("SprutNet PRO BGS2")]
        ProBgs2 = 41,

        /// <summary>
        /// GPRS-модем Пульсар_GPRS_V2
        /// </summary>
        [Description("ПУЛЬСАР GPRS (2-х канальный) (Пульсар2 GPRS)")]
        Pulsar2Gprs = 42,

        /// <summary>
        /// RALLATRO-ETH.
        /// </summary>
        [Description("RALLATRO-ETH")]
        RallatroEth = 43,

        /// <summary>
        /// GSM-модем Ресурс.
        /// </summary>
        [Description("Ресурс")]
        Resource = 44,

        /// <summary>
        /// GPRS-модем Пульсар_GPRS_V2.
        /// </summary>
        [Description("ПУЛЬСАР GPRS (2-х канальный) (Пульсар_GPRS_V2)")]
        PulsarGprsV2 = 45,

        /// <summary>
        /// TELEOFIS ER108-L(R)4U2
        /// </summary>
        [Description("TELEOFIS ER108-L(R)4U2 (TELEOFIS)")]
        Er108LR4U2 = 46,

        /// <summary>
        /// TELEOFIS WRX70x-R4 (TELEOFIS).
        /// </summary>
        [Description("TELEOFIS WRX70x-R4 (TELEOFIS)")]
        WRX70xR4Teleofis = 47,

        /// <summary>
        /// GSM-модем OBTEMEX GSM Energy
        /// </summary>
        [Description("OBTEMEX GSM Energy")]
        RallatroGsmEnergy = 48,

        /// <summary>
        /// GPRS-модем USR-TCP232-410S
        /// </summary>
        [Description("USR-TCP232-410S")]
        UsrTcp232410S = 49,

        /// <summary>
        /// iRZ ATM21
        /// </summary>
        [Description("iRZ ATM21")]
        IrzAtm21 = 50,

        /// <summary>
        /// СЕ 208 СПОДЭС/DLMS
        /// </summary>
        [Description("СЕ 208 СПОДЭС/DLMS")]
        Se208Spodes = 51,

        /// <summary>
        /// СЕ 308 СПОДЭС/DLMS
        /// </summary>
        [Description("СЕ 308 СПОДЭС/DLMS")]
        Se308Spodes = 52,

        /// <summary>
        /// RTU602 (Аналитика)
        /// </summary>
        [Description("RTU602 (Аналитика)")]
        Rtu602Analytics = 53,

        /// <summary>
        /// СЕ 208 IEC
        /// </summary>
        [Description("СЕ 208 IEC")]
        Se208Iec = 54,

        /// <summary>
        /// СЕ 308 IEC
        /// </summary>
        [Description("СЕ 308 IEC")]
        Se308Iec = 55,

        /// <summary>
        /// TELEOFIS RTU602
        /// </summary>
        [Description("TELEOFIS RTU602")]
        Rtu602 = 56,

        /// <summary>
        /// EL-2100
        /// </summary>
        [Description("EL-2100")]
        El2100 = 57,

        /// <summary>
        /// OBTEMEX ETHERNET 2.0
        /// </summary>
        [Description("OBTEMEX ETHERNET 2.0")]
        RallatroEthernet2 = 58,

        /// <summary>
        /// АМ-02
        /// </summary>
        [Description("АМ-02")]
        Am02 = 59,

        /// <summary>
        /// GPRS-маршрутизатор TELEOFIS RX600 R2 с режимом интеграции
        /// </summary>
        [Description("TELEOFIS RX600-R2")]
        Rx600R2 = 61,

        /// <summary>
        /// GPRS-модем iRZ ATM31
        /// </summary>
        [Description("iRZ ATM31")]
        IrzAtm31 = 62,

        /// <summary>
        /// OBTEMEX МС-Т
        /// </summary>
        [Description("OBTEMEX МС-Т")]
        RallatroMsT = 63,

        /// <summary>
        /// Аксиома-03
        /// </summary>
        [Description("Аксиома-03")]
        Aksioma3 = 64,

        /// <summary>
        /// GSM-модем М1.
        /// </summary>
        [Description("M1")]
        M1 = 65,

        /// <summary>
        /// OBTEMEX СИ-4NB.
        /// </summary>
        [Description("OBTEMEX СИ-4NB")]
        RallatroSi4Nb = 66,

        /// <summary>
        /// OBTEMEX АРТ.
        /// </summary>
        [Description("OBTEMEX АРТ")]
        RallatroArt = 67,

        /// <summary>
        /// OBTEMEX АРД.
        /// </summary>
        [Description("OBTEMEX АРД")]
        RallatroArd = 68,

        /// <summary>
        /// OBTEMEX MNB.
        /// </summary>
        [Description("OBTEMEX MNB")]
        RallatroMnb = 69,

        /// <summary>
        /// GPRS-модем Пульсар_GPRS_V3
        /// </summary>
        [Description("ПУЛЬСАР GPRS (3-х канальный) (Пульсар_GPRS_V3)")]
        PulsarGprsV3 = 71,

        /// <summary>
        /// GPRS-модем АСЕВ-040
        /// </summary>
        [Description("АСЕВ-040")]
        Asev040 = 72,

        /// <summary>
        /// i-prom.1
        /// </summary>
        [Description("i-prom.1")]
        IProm1 = 73,

        /// <summary>
        /// Преобразователь интерфейса USR-DR302
        /// </summary>
        [Description("USR-DR302")]
        UsrDr302 = 74,

        /// <summary>
        /// OBTEMEX АРС.
        /// </summary>
        [Description("OBTEMEX АРС")]
        RallatroArs = 75,

        /// <summary>
        /// USR-G771-E
        /// </summary>
        [Description("USR-G771-E")]
        UsrG771E = 76,

        /// <summary>
        /// USR-TCP232-302
        /// </summary>
        [Description("USR-TCP232-302")]
        UsrTcp232302 = 77,

        /// <summary>
        /// USR-TCP232-304
        /// </summary>
        [Description("USR-TCP232-304")]
        UsrTcp232304 = 78,

        /// <summary>
        /// USR-TCP232-306
        /// </summary>
        [Description("USR-TCP232-306")]
        UsrTcp232306 = 79,

        /// <summary>
        /// ЭСКО-Терра М
        /// </summary>
        [Description("ЭСКО-Терра М")]
        EscoTerraM = 80,

        /// <summary>
        /// EL-3100
        /// </summary>
        [Description("EL-3100")]
        El3100 = 81,

        /// <summary>
        /// GSM-модем UGS500
        /// </summary>
        [Description("UGS 500")]
        Ugs500 = 82,

        /// <summary>
        /// Милур 107
        /// </summary>
        [Description("Милур 107")]
        Milur107 = 83,

        /// <summary>
        /// Милур 307
        /// </summary>
        [Description("Милур 307")]
        Milur307 = 84,

        /// <summary>
        /// TELEOFIS RTU820
        /// </summary>
        [Description("TELEOFIS RTU820")]
        Rtu820 = 85,

        /// <summary>
        /// TELEOFIS RTU810
        /// </summary>
        [Description("TELEOFIS RTU810")]
        Rtu810 = 86,

        /// <summary>
        /// СЕ207 R7
        /// </summary>
        [Description("СЕ207 R7")]
        Se207R7 = 87,
        
        /// <summary>
        /// GPRS-маршрутизатор TELEOFIS WRX1108-L8U
        /// </summary>
        [Description("TELEOFIS WRX1108-L8U")]
        Wrx1108L8U = 88,

        /// <summary>
        /// GPRS-маршрутизатор TELEOFIS WRX1108-R8U
        /// </summary>
        [Description("TELEOFIS WRX1108-R8U")]
        Wrx1108R8U = 89,

        /// <summary>
        /// GPRS-маршрутизатор TELEOFIS WRX1168-L8U
        /// </summary>
        [Description("TELEOFIS WRX1168-L8U")]
        Wrx1168L8U = 90,

        /// <summary>
        /// GPRS-маршрутизатор TELEOFIS WRX1168-R8U
        /// </summary>
        [Description("TELEOFIS WRX1168-R8U")]
        Wrx1168R8U = 91,

        /// <summary>
        /// СЕ307 R34.
        /// </summary>
        [Description("СЕ307 R34")]
        Se307R34 = 92,

        /// <summary>
        /// GPRS-маршрутизатор TELEOFIS WRX1008-R4U
        /// </summary>
        [Description("TELEOFIS WRX1008-R4U")]
        Wrx1008R4U = 93,

        /// <summary>
        /// OBTEMEX GSM Mini.
        /// </summary>
        [Description("OBTEMEX GSM Mini")]
        RallatroGsmMini = 94,

        /// <summary>
        /// GPRS-модем iRZ ATM42.
        /// </summary>
        [Description("iRZ ATM42")]
        IrzAtm42 = 95,

        /// <summary>
        /// TELEOFIS WRX708-R8UB.
        /// </summary>
        [Description("TELEOFIS WRX708-R8UB")]
        Wrx708R8Ub = 96,

        /// <summary>
        /// TELEOFIS WRX768-R8UB.
        /// </summary>
        [Description("TELEOFIS WRX768-R8UB")]
        Wrx768R8Ub = 97,
    }
}
