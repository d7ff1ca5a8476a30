using System.ComponentModel;

namespace Rallatro.Common
{
    /// <summary>
    ///     Тип операции над пользовательской сущностью.
    /// </summary>
    public enum EntityOperationType
    {
        /// <summary>
        /// None is the default value 0 and has no Description attribute.
        /// </summary>
        None,
        [Description("Создана")]
        New,
        [Description("Изменены свойства")]
        Updated,
        [Description("Удалена")]
        Deleted
    }
}
