using System;

namespace Rallatro.Administration
{
    /// <summary>
    /// Дополнительная информация об объявлении, загружаемая с сервера.
    /// </summary>
    [Flags]
    public enum AnnouncementInfoFlags
    {
        /// <summary>
        /// Нет дополнительной информации.
        /// </summary>
        None = 0,

        /// <summary>
        /// Учетные записи получателей.
        /// </summary>
        Accounts = 0x00000001,
    }
}
