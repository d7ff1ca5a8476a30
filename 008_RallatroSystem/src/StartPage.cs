using System.ComponentModel;

namespace Rallatro.Administration
{
    /// <summary>
    /// Стартующее окно клиентского приложения
    /// </summary>
    public enum StartPage
    {
        /// <summary>
        /// Начальное окно не определено
        /// </summary>
        [DescriptionAttribute("")]
        None = 0,  
        
        /// <summary>
        /// Список объектов учета
        /// </summary>
        [DescriptionAttribute("Объекты учета")]
        NodeList = 1,
            
        /// <summary>
        /// Список точек учета
        /// </summary>
        [DescriptionAttribute("Точки учета")]
        MeasurePointList = 2, 

        /// <summary>
        /// Мнемосхемы
        /// </summary>
        [DescriptionAttribute("Мнемосхемы")]
        Map = 3,

        /// <summary>
        /// Личный кабинет жильца
        /// </summary>
        [DescriptionAttribute("Личный кабинет жильца")]
        TenantOffice = 4
    }
}
