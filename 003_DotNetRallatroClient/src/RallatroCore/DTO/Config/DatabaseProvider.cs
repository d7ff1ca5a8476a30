namespace Rallatro.Config
{
    /// <summary>
    /// Провайдер базы данных
    /// </summary>
    public enum DatabaseProvider
    {
        /// <summary>
        /// Microsoft SQL Server
        /// </summary>
        SqlServer = 0,

        /// <summary>
        /// PostgreSQL
        /// </summary>
        Postgres = 1
    }
}
