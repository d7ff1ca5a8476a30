using System.ComponentModel;

namespace Rallatro.Core
{
    /// <summary>
    /// Модель адаптера опроса.
    /// </summary>
    public enum AdapterModel 
    {
        /// <summary>
        /// Тип адаптера не определен.
        /// </summary>
        None = 0,

        /// <summary>
        /// Падаптер К-104.
        /// </summary>
        К104, 

        /// <summary>
        /// Адаптер А-98.
        /// </summary>
        A98,

        /// <summary>
        /// Адаптер АПС-97.
        /// </summary>
        APS97,

        /// <summary>
        /// Порт RS-232.
        /// </summary>
        PortRS232_SPT, 

        /// <summary>
        /// БИФ.
        /// </summary>
        [DescriptionAttribute("БИФ")] 
        Bif, 

        /// <summary>
        /// Плата для последовательных преобразователей
        /// </summary>
        [DescriptionAttribute("АМ-01/АЛ-01")] 
        AmAl,
        
        /// <summary>
        /// Адаптер RS-232 / RS-485.
        /// </summary>
        [DescriptionAttribute("Плата RS-232/RS-485")]
        IfcBoard232_485, 

        /// <summary>
        /// Адаптер КМ-01.
        /// </summary>
        [DescriptionAttribute("КМ-01 (XModem)")]
        KM_01,

        /// <summary>
        /// Адаптер КМ-02.
        /// </summary>
        [DescriptionAttribute("КМ-02 (XModem)")] 
        KM_02_XModem,

        /// <summary>
        /// Адаптер КМ-02.
        /// </summary>
        [DescriptionAttribute("КМ-02 (Modbus)")] 
        KM_02_Modbus,

        /// <summary>
        /// Адаптер программного контроля четности.
        /// </summary>
        [DescriptionAttribute("Программный контроль чётности")] 
        SoftwareParityControl,

        /// <summary>
        /// Адаптер GSM модема К-105.
        /// </summary>
        [DescriptionAttribute("К-105 (GSM/GPRS)")] 
        K105,

        /// <summary>
        /// Модуль низа 67-00-10
        /// </summary>
        [DescriptionAttribute("Модуль низа 67-00-10")] 
        Multical_67_00_10,

        /// <summary>
        /// Плата RS232-9600
        /// </summary>
        [DescriptionAttribute("Плата RS232-9600")] 
        Multical_RS232_9600,

        /// <summary>
        /// Оптопорт KAMSTRUP
        /// </summary>
        [DescriptionAttribute("Оптопорт")] 
        MulticalOpticalPort,
        
        /// <summary>
        /// Адаптер УСПД МОСТ
        /// </summary>
        [DescriptionAttribute("УСПД МОСТ")] 
        MOST,

        /// <summary>
        /// Адаптер УСПД МОСТиК
        /// </summary>
        [DescriptionAttribute("УСПД МОСТиК")] 
        MOSTiK,

        /// <summary>
        /// Адаптер КМ-03.
        /// </summary>
        [DescriptionAttribute("КМ-03 (XModem)")] 
        Km03_XModem,

        /// <summary>
        /// Адаптер КМ-03.
        /// </summary>
        [DescriptionAttribute("КМ-03 (Modbus)")] 
        Km03_Modbus,

        /// <summary>
        /// Контроллер шины M-Bus
        /// </summary>
        [DescriptionAttribute("Контроллер шины M-Bus")] 
        KaratMbus
    }
}
