using Rallatro.Core;

namespace Rallatro.Data
{
    /// <summary>
    /// Представляет запись данных точки учета (потребления или показаний интеграторов) за дату/время.
    /// </summary>
    public abstract class MeasurePointDataRecord : DataRecord
    {
        /// <summary>
        /// Возвращает вид ресурса, к которому относится запись.
        /// </summary>
        public ResourceKind ResourceKind { get; protected set; }

        /// <summary>
        /// Возвращает значение, показывающее, что данные внесены из внешнего источника.
        /// </summary>
        public abstract bool IsExternalData { get; }

        /// <summary>
        /// Возвращает значение, показывающее, что данные внесены абонентом.
        /// </summary>
        public abstract bool IsTenantData { get; }

        /// <summary>
        /// Возвращает значение, показывающее, что запись создана на месте отсутствующих данных.
        /// </summary>
        public bool IsEmpty { get; internal set; }

        /// <summary>
        /// Флаги недостоверных значений.
        /// </summary>
        public long BadValuesInt => GetValuesInt(x => x.IsBad);

        /// <summary>
        /// Флаги рассчитанных значений.
        /// </summary>
        public long CalculatedValuesInt => GetValuesInt(x => x.IsCalc);

        /// <summary>
        /// Флаги интерполированных значений.
        /// </summary>
        public long InterpolatedValuesInt => GetValuesInt(x => x.IsInterpolated);

        private long GetValuesInt(System.Func<ValueAndAttributes, bool> isSet)
        {
            var flags = 0L;
            foreach (var item in this)
                if (isSet(item.Value))
                    flags |= DataParameterDescriptor.Get(item.Key).GetValueId(RecordType);
            return flags;
        }

        /// <summary>
        /// Возвращает тип записи, по которому определяются идентификаторы значений параметров.
        /// </summary>
        protected abstract DataRecordType RecordType { get; }
    }
}
