namespace Rallatro.Administration
{
    /// <summary>
    /// Параметры сохранения конфигурации системы.
    /// </summary>
    public class SaveSystemParametersOptions
    {
        /// <summary>
        /// Выполнить обслуживание базы данных.
        /// </summary>
        public bool RunDataBaseMaintenance;
        /// <summary>
        /// Выполнить сохранение, даже если не обнаружены изменения.
        /// </summary>
        public bool Force;
    }
}
