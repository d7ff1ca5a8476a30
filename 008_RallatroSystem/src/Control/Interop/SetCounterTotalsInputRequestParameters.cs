namespace Rallatro.Interop
{
    using Rallatro.Serialization;

    /// <summary>
    /// Содержит параметры запроса на установку входного для интегральных сумматоров счетчика.
    /// </summary>
    [RallatroSerializable]
    internal class SetCounterTotalsInputRequestParameters
    {
        /// <summary>
        /// Идентификатор счетчика
        /// </summary>
        public int Id;

        /// <summary>
        /// Интегральный суммматор входа измерительного канала
        /// </summary>
        public double Value1 { get; set; }

        /// <summary>
        /// Интегральный суммматор выхода измерительного канала
        /// </summary>
        public double Value2 { get; set; }
    }
}
