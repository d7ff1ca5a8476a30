using System.ComponentModel;

namespace Rallatro.Core
{
    /// <summary>
    /// Тип концентраторов.
    /// </summary>
    public enum ControllerModel 
    {
        /// <summary>
        /// Неизвестно.
        /// </summary>
        [DescriptionAttribute("Неизвестно")]
        Unknown = 0,

        /// <summary>
        /// НБ-2.
        /// </summary>
        [DescriptionAttribute("НБ-2")] 
        NB2 = 0x01,

        /// <summary>
        /// НБ-3.
        /// </summary>
        [DescriptionAttribute("НБ-3")] 
        NB3 = 0x03,

        /// <summary>
        /// ЛЭРС GSM Lite.
        /// </summary>
        [DescriptionAttribute("ЛЭРС GSM Lite")] 
        RallatroGsmLite = 0x04,

        /// <summary>
        /// Коммуникатор GPRS-485.
        /// </summary>
        [DescriptionAttribute("Коммуникатор GPRS-485")] 
        Gprs_485 = 0x06,

        /// <summary>
        /// ТБН КСПД-5
        /// </summary>
        [DescriptionAttribute("ТБН КСПД-5")] 
        Tbn_Kspd5 = 0x07,

        /// <summary>
        /// Пульсар GPRS
        /// </summary>
        [DescriptionAttribute("Пульсар GPRS")] 
        PulsarGprs = 0x08,

        /// <summary>
        /// БАРС-02.
        /// </summary>
        [DescriptionAttribute("БАРС-02")] 
        Bars02 = 0x0A,

        /// <summary>
        /// ЛЭРС GSM Plus
        /// </summary>
        [DescriptionAttribute("ЛЭРС GSM Plus")] 
        RallatroGsmPlus = 0x0B,

        /// <summary>
        /// Адаптер Robustel
        /// </summary>
        [DescriptionAttribute("Robustel")] 
        Robustel = 0x0D,

        /// <summary>
        /// МПД
        /// </summary>
        [DescriptionAttribute("МПД")] 
        MPD = 0x0E,

        /// <summary>
        /// iRZ TC65 Lite
        /// </summary>
        [DescriptionAttribute("IRZ TC65 Lite")] 
        IRZ_TC65_Lite = 0x0F,

        /// <summary>
        /// АССВ-030.
        /// </summary>
        [DescriptionAttribute("АССВ-030")] 
        ASSV_030 = 0x10,

        /// <summary>
        /// АСЕВ-040.
        /// </summary>
        [DescriptionAttribute("АСЕВ-040")] 
        ASEV_040 = 0x11,

        /// <summary>
        /// iRZ ATM2
        /// </summary>
        [DescriptionAttribute("iRZ ATM2")]
        IrzAtm2 = 0x12,

        /// <summary>
        /// БАРС-02 (многопортовый)
        /// </summary>
        [DescriptionAttribute("БАРС-02 (многопортовый)")]
        MultiportBars02 = 0x13,

        /// <summary>
        /// AnCom RM.
        /// </summary>
        [DescriptionAttribute("AnCom RM")] 
        AnComRM = 0x14,

        /// <summary>
        /// ТМК GPRS
        /// </summary>
        [DescriptionAttribute("ТМК GPRS")] 
        TmkGprs = 0x15,

        /// <summary>
        /// TELEOFIS RX100-R4
        /// </summary>
        [DescriptionAttribute("TELEOFIS RX100-R4")] 
        RX100R4 = 0x16,

        /// <summary>
        /// TELEOFIS WRX70x-R4
        /// </summary>
        [DescriptionAttribute("TELEOFIS WRX70x-R4")] 
        WRX70xR4 = 0x17,

        /// <summary>
        /// Карат-902
        /// </summary>
        [DescriptionAttribute("КАРАТ-902")] 
        Karat902 = 0x18,

        /// <summary>
        /// ПСМ 300
        /// </summary>
        [DescriptionAttribute("ПСМ-300")] 
        Psm300 = 0x19,

        /// <summary>
        /// GPRS-модем без идентификации
        /// </summary>
        [DescriptionAttribute("GPRS-модем без идентификации")]
        GprsModem = 0x1A,

        /// <summary>
        /// Контроллер RA300
        /// </summary>
        [DescriptionAttribute("RA300")] 
        RA300 = 0x1B,

        /// <summary>
        /// Контроллер АМ-02
        /// </summary>
        [DescriptionAttribute("АМ-02")]
        Am02 = 0x1C,

        /// <summary>
        /// Контроллер Телеметрик-1.1
        /// </summary>
        [DescriptionAttribute("Телеметрик 1.1")]
        Telemetric1_1 = 0x1D,

        /// <summary>
        /// Контроллер МПД-1
        /// </summary>
        [DescriptionAttribute("МПД-1")]
        MPD1 = 0x1E,

        /// <summary>
        /// Контроллер АДС99
        /// </summary>
        [DescriptionAttribute("АДС99")]
        Ads99 = 0x1F
    }
}
