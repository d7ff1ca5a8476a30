using System.ComponentModel;

namespace Rallatro.Administration
{
    /// <summary>
    /// Системная группа учетных записей.
    /// </summary>
    public enum SystemAccountGroup
    {
        /// <summary>
        /// Группа не задана.
        /// </summary>
        None = 0,

        /// <summary>
        /// Группа администраторов.
        /// </summary>
        [DescriptionAttribute("Администраторы")] 
        Administrators = 1,

        /// <summary>
        /// Группа обслуживающих.
        /// </summary>
        [DescriptionAttribute("Обслуживающие")] 
        Servicemen = 2,

        /// <summary>
        /// Группа диспетчеров.
        /// </summary>
        [DescriptionAttribute("Диспетчеры")] 
        Operators = 3,

        /// <summary>
        /// Группа посетителей.
        /// </summary>
        [DescriptionAttribute("Посетители")] 
        Guests = 4,

        /// <summary>
        /// Группа жильцов.
        /// </summary>
        [DescriptionAttribute("Жильцы")] 
        Tenants = 5
    }
}
