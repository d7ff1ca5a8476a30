using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Содержит параметры запроса внутренних сумматоров счетчика на начало и конец месяца.
    /// </summary>
    [RallatroSerializable]
    internal class GetCounterDataRequestParameters
    {
        /// <summary>
        /// Идентификатор счетчика, сумматоры которого запрашиваются
        /// </summary>
        public int Id;
        /// <summary>
        /// Год периода
        /// </summary>
        public int Year;
        /// <summary>
        /// Месяц периода
        /// </summary>
        public int Month;
    }
}
