namespace Rallatro.Config
{
    /// <summary>
    /// Провайдер базы данных.
    /// </summary>
    public enum DatabaseProvider
    {
        /// <summary>
        /// SqlServer.
        /// </summary>
        SqlServer,

        /// <summary>
        /// PostgreSQL.
        /// </summary>
        Postgres
    }
}
