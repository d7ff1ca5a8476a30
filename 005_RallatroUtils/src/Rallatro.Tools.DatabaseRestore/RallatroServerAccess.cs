namespace Rallatro.Tools.DatabaseRestore
{
    /// <summary>
    /// Способ доступа сервера и службы обновления ЛЭРС УЧЕТ к восстановленной базе данных.
    /// </summary>
    internal enum RallatroServerAccess
    {
        /// <summary>
        /// Не настраивать доступ к базе данных.
        /// </summary>
        None,

        /// <summary>
        /// Сервер и служба обновления установлены на этом компьютере и работают под своими учетными записями Windows.
        /// </summary>
        Local,

        /// <summary>
        /// Сервер и служба обновления установлены на другом компьютере и работают под учетными записями Windows.
        /// </summary>
        Remote,

        /// <summary>
        /// Сервер подключается к SQL-серверу по имени входа SQL Server и паролю.
        /// </summary>
        SqlLogin
    }
}
