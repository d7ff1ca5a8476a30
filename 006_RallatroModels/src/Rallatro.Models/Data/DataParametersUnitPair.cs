namespace Rallatro.Data
{
    /// <summary>
    /// Пара: категория параметра - Единица измерения
    /// </summary>
    public class DataParametersUnitPair
    {
        /// <summary>
        /// Категория параметра данных из справочника
        /// </summary>
        public DataParameterCategory  DataParameterCategory { get; set; }
        /// <summary>
        /// Единица измерения параметра данных из справочника
        /// </summary>
        public Unit Unit { get; set; }
    }
}
