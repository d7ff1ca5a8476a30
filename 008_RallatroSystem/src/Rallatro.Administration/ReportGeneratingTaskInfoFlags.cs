using System;

namespace Rallatro.Administration
{
    /// <summary>
    /// Дополнительная информация о задании формирования отчетов, загружаемая с сервера.
    /// </summary>
    [Flags]
    public enum ReportGeneratingTaskInfoFlags
    {
        /// <summary>
        /// Нет дополнительной информации.
        /// </summary>
        None = 0,

        /// <summary>
        /// Объекты учета.
        /// </summary>
        Nodes = 0x00000001,

        /// <summary>
        /// Учетные записи получателей.
        /// </summary>
        Accounts = 0x00000002,
    }
}
