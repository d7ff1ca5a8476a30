using System.ComponentModel;

namespace Rallatro.Common
{
    /// <summary>
    /// Тип операции над объектом.
    /// </summary>
    public enum EntityOperationType 
    {
        /// <summary>
        /// Операция не задана.
        /// </summary>
        None = 0,

        /// <summary>
        /// Новый объект.
        /// </summary>
        [DescriptionAttribute("Создана")] 
        New = 1,

        /// <summary>
        /// Изменились свойства.
        /// </summary>
        [DescriptionAttribute("Изменены свойства")] 
        Updated = 2,

        /// <summary>
        /// Объект удален.
        /// </summary>
        [DescriptionAttribute("Удалена")] 
        Deleted = 3
    }
}
