// Заменитель (stand-in) API программы-клиента Rallatro.Client.exe, которой нет в репозитории: только члены, которые вызывают подключаемые модули.
using System;
using System.Drawing;

namespace Rallatro.UI
{
    /// <summary>
    /// Пункт меню, в который модули добавляют свои пункты.
    /// </summary>
    public interface ISubMenuItem
    {
        /// <summary>
        /// Идентификатор пункта (0 — первый пункт главного меню).
        /// </summary>
        int ID { get; }

        /// <summary>
        /// Добавляет вложенный пункт.
        /// </summary>
        /// <param name="text">Текст пункта.</param>
        /// <param name="image">Значок пункта.</param>
        /// <param name="beginGroup">Отделить пункт от предыдущих разделителем.</param>
        /// <param name="click">Обработчик выбора пункта.</param>
        void AddItem(string text, Image image, bool beginGroup, EventHandler click);
    }
}
