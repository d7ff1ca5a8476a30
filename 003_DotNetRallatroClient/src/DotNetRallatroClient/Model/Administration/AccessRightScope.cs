/*
 * Groups access rights into broad scopes: reading, editing objects, editing or importing data,
 * polling, and administration; AccessRight members point here through their AccessRightScope
 * attribute.
 */
using System.ComponentModel;

namespace Rallatro.Administration
{
    public enum AccessRightScope
    {
        None,

        [Description("Чтение данных и свойств объектов")]
        Read,

        [Description("Редактирование объектов")]
        EditObjects,

        [Description("Редактирование и импорт данных")]
        EditData,

        [Description("Запуск и остановка опроса")]
        Poll,

        [Description("Чтение и редактирование административных параметров")]
        Admin
    }
}
