using System.Collections.Generic;

namespace Rallatro.UI
{
    /// <summary>
    /// Главное меню программы-клиента.
    /// </summary>
    public interface IMainMenu
    {
        /// <summary>
        /// Пункты верхнего уровня.
        /// </summary>
        IEnumerable<ISubMenuItem> Items { get; }
    }
}
