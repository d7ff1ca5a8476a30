using System.ComponentModel;

namespace Rallatro.Core
{
    /// <summary>
    /// Адаптер для подключения линии связи
    /// </summary>
    public enum AdapterModel
    {
        /// <summary>
        /// None (0) is the default, so an unset adapter field reads as None. It is the only member
        /// without a Description attribute. The member named К104 starts with a Cyrillic letter.
        /// Enum.Parse or nameof comparisons that use a Latin "K" will not match it. Values run
        /// without gaps from 0 to 24, and Description labels often differ from the summary text.
        /// Code that maps a label back to a member must use the exact Description string.
        /// </summary>
        None = 0,
        /// <summary>
        /// К-104
        /// </summary>
        [Description("К104")]
        К104 = 1,
        /// <summary>
        /// А-98
        /// </summary>
        [Description("А98")]
        A98 = 2,
        /// <summary>
        /// АПС-7/9
        /// </summary>
        [Description("АПС79")]
        Aps79 = 3,
        /// <summary>
        /// Порт RS-232
        /// </summary>
        [Description("Порт RS232 прибора")]
        PortRS232_SPT = 4,
        /// <summary>
        /// БИФ
        /// </summary>
        [Description("БИФ")]
        Bif = 5,
        /// <summary>
        /// АМ-01/АЛ-01
        /// </summary>
        [Description("АМ-01/АЛ-01")]
        AmAl = 6,
        /// <summary>
        /// Плата ИФС RS-232/485
        /// </summary>
        [Description("Плата RS-232/RS-485")]
        IfcBoard232_485 = 7,
        /// <summary>
        /// КМ-01 (XModem)
        /// </summary>
        [Description("КМ-01 (XModem)")]
        KM_01 = 8,
        /// <summary>
        /// КМ-02 (XModem)
        /// </summary>
        [Description("КМ-02 (XModem)")]
        KM_02_XModem = 9,
        /// <summary>
        /// КМ-02 (MODBUS)
        /// </summary>
        [Description("КМ-02 (Modbus)")]
        KM_02_Modbus = 10,
        /// <summary>
        /// ПО контроль чётности
        /// </summary>
        [Description("Программный контроль чётности")]
        SoftwareParityControl = 11,
        /// <summary>
        /// К-105
        /// </summary>
        [Description("К-105 (GSM/GPRS)")]
        K105 = 12,
        /// <summary>
        /// Модуль низа (67-00-10)
        /// </summary>
        [Description("Модуль низа 67-00-10")]
        Multical_67_00_10 = 13,
        /// <summary>
        /// Плата RS232-9600
        /// </summary>
        [Description("Плата RS232-9600")]
        Multical_RS232_9600 = 14,
        /// <summary>
        /// Оптопорт Multical
        /// </summary>
        [Description("Оптопорт")]
        MulticalOpticalPort = 15,
        /// <summary>
        /// Контроллер opc-сервера
        /// </summary>
        [Description("УСПД МОСТ")]
        MOST = 16,
        /// <summary>
        /// Контроллер OPS сервера МОСТиК
        /// </summary>
        [Description("УСПД МОСТиК")]
        MOSTiK = 17,
        /// <summary>
        /// Контроллер КМ-03 (XModem)
        /// </summary>
        [Description("КМ-03 (XModem)")]
        Km03_XModem = 18,
        /// <summary>
        /// Контроллер КМ-03 (MODBUS)
        /// </summary>
        [Description("КМ-03 (Modbus)")]
        Km03_Modbus = 19,
        /// <summary>
        /// Контроллер шины M-Bus
        /// </summary>
        [Description("Контроллер шины M-Bus")]
        KaratMbus = 20,
        /// <summary>
        /// УСПД ПРЭМ индикаторная плата
        /// </summary>
        [Description("Плата индикации ПРЭМ")]
        IndicationBoard = 21,
        /// <summary>
        /// Контроллер CAN/RS232
        /// </summary>
        [Description("CAN/RS-232")]
        CanRs232 = 22,
        /// <summary>
        /// Адаптер M-BUS/RS-485
        /// </summary>
        [Description("Конвертер ETHERNET - RS485 ИМ2318LAN")]
        Im2318Lan = 23,
        /// <summary>
        /// Адаптер EL-1308
        /// </summary>
        [Description("EL-1308")]
        El1308 = 24
    }
}
