namespace Rallatro.Http.Core
{
    /// <summary>
    /// Действие над членством объекта учета в группах (маршрут Core/Nodes/{id}/Groups/{action}).
    /// </summary>
    public enum SetNodeGroupsAction
    {
        /// <summary>
        /// Добавить объект учета в указанные группы.
        /// </summary>
        Add,

        /// <summary>
        /// Исключить объект учета из указанных групп.
        /// </summary>
        Remove,
    }
}
