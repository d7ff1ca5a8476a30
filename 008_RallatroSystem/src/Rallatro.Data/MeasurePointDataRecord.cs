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
        /// Возвращает тип записи, по которому определяются идентификаторы значений параметров.
        /// </summary>
        protected abstract DataRecordType RecordType { get; }
    }
}
