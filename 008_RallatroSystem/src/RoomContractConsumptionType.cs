namespace Rallatro.Communal
{
    /// <summary>
    /// Способ расчета потребления в договоре на обслуживание квартиры
    /// </summary>
    public enum RoomContractConsumptionType
    {
        /// <summary>
        /// Расчет по месячному норамтиву
        /// </summary>
        Month = 0,

        /// <summary>
        /// Расчет по суточному нормативу
        /// </summary>
        Day = 1
    }
}
