// Заменитель (stand-in) API программы-клиента Rallatro.Client.exe, которой нет в репозитории: только члены, которые вызывают подключаемые модули.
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
