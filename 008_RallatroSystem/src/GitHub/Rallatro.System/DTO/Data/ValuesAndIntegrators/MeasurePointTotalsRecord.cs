using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rallatro.Core;

namespace Rallatro.Data
{
    /// <summary>
    /// Представляет запись об интеграторах и значениях точки учета.
    /// </summary>
    public abstract class MeasurePointTotalsRecord : MeasurePointDataRecord
    {
        /// <inheritdoc />
        public override bool IsExternalData => Attributes.HasFlag(TotalsRecordAttributes.ExternalData);

        /// <inheritdoc />
        public override bool IsTenantData => Attributes.HasFlag(TotalsRecordAttributes.TenantInput);

        /// <summary>
        /// Признаки получения данных для точки учета из внешних источников и данных потребителя.
        /// </summary>
        public TotalsRecordAttributes Attributes { get ; set ; }

        /// <summary>
        /// The resource kind must be a defined ResourceKind member, so an integer cast to the enum
        /// outside its members throws. Resource kind is checked before the date, so if both are
        /// invalid the resource kind error is reported.
        /// </summary>
        protected internal MeasurePointTotalsRecord(ResourceKind resourceKind, DateTime dateTime)
        {
            if (!Enum.IsDefined(typeof(ResourceKind), resourceKind))
            {
                throw DataThrowHelper.NewInvalidResourceKindException(resourceKind);
            }

            if (dateTime == DateTime.MinValue)
            {
                throw DataThrowHelper.NewEmptyDateTimeException();
            }

            ResourceKind = resourceKind;
            DateTime = dateTime;
        }

        /// <summary>
        /// Флаги сброшенных интеграторов и значений.
        /// </summary>
        [Obsolete("Вместо флагов сброшенных интеграторов значений используйте методы GetValueEx и атрибут возвращаемого класса DataProperties.IsReset")]
        public long ResettedValuesInt
        {
            get
            {
                // hasAny stays true only if no stored value is found that is not reset. The first
                // value that is not reset clears it.
                var hasAny = true;
                var reset = 0L;
                foreach (var item in this)
                {
                    var descriptor = DataParameterDescriptor.Get(item.Key);
                    if (item.Value.IsReset)
                    {
                        // Each reset value contributes the bit its descriptor assigns for this
                        // record type. The same parameter can therefore map to different bits in
                        // different record types.
                        reset |= descriptor.GetValueId(this.RecordType);
                    }
                    else
                    {
                        hasAny = false;
                    }
                }

                // An empty record leaves hasAny true, so Any() is needed to make an empty record
                // return 0 instead of -1.
                hasAny = hasAny && this.Any();
                // -1 has all 64 bits set. When every stored value is reset, every flag reads as
                // set, including bits of parameters the record does not hold.
                return hasAny ? -1 : reset;
            }
        }

        public MeasurePointConsumptionRecord Clone()
        {
            return (MeasurePointConsumptionRecord)this.MemberwiseClone();
        }
    }

    /// <summary>
    /// Представляет коллекцию записей об интеграторах и значениях точки учета.
    /// </summary>
    public class MeasurePointTotalsRecordCollection : ICollection<MeasurePointTotalsRecord>
    {
        /// <summary>
        /// Records are keyed by DateTime, so the collection holds at most one record per date.
        /// Enumeration follows dictionary order, not date order.
        /// </summary>
        private Dictionary<DateTime, MeasurePointTotalsRecord> list = new Dictionary<DateTime, MeasurePointTotalsRecord>();

        /// <summary>
        /// Количество записей.
        /// </summary>
        public int Count
        {
            get
            {
                return list.Count;
            }
        }

        /// <summary>
        /// Запись только для чтения.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Единицы измерения интеграторов и значений в записях по единицам измерения их категорий.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyDictionary<DataParameterCategory, Unit> DataParameterCategoryUnit { get ; internal set; }

        /// <summary>
        /// Пустая коллекция.
        /// </summary>
        public static readonly MeasurePointTotalsRecordCollection Empty = new MeasurePointTotalsRecordCollection();

        /// <summary>
        /// Конструктор.
        /// </summary>
        public MeasurePointTotalsRecordCollection()
        {

        }

        /// <summary>
        /// Добавляет запись об интеграторах в коллекцию.
        /// </summary>
        /// <param name="item">Запись об интеграторах</param>
        public void Add(MeasurePointTotalsRecord item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // Adding a second record with an equal DateTime throws ArgumentException from
            // Dictionary.Add.
            this.list.Add(item.DateTime, item);
        }

        /// <summary>
        /// Добавляет записи об интеграторах в коллекцию.
        /// </summary>
        /// <param name="collection">Коллекция записей об интеграторах</param>
        public void AddRange(IEnumerable<MeasurePointTotalsRecord> collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            // Records added before a duplicate date remain in the collection when Add throws.
            // Nothing is rolled back.
            foreach (var m in collection)
            {
                this.Add(m);
            }
        }

        /// <summary>
        /// Удаляет запись об интеграторах из коллекции.
        /// </summary>
        /// <param name="item">Запись об интеграторах</param>
        /// <returns>true, если запись об интеграторах была удалена из коллекции</returns>
        public bool Remove(MeasurePointTotalsRecord item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // This removes whichever record has the same date, even if it is a different instance
            // from item.
            return this.list.Remove(item.DateTime);
        }

        /// <summary>
        /// Удаляет запись об интеграторах из коллекции.
        /// </summary>
        /// <param name="dateTime">Дата записи об интеграторах</param>
        /// <returns>true, если запись об интеграторах была удалена из коллекции</returns>
        public bool Remove(DateTime dateTime)
        {
            return this.list.Remove(dateTime);
        }

        /// <summary>
        /// Очищает коллекцию.
        /// </summary>
        public void Clear()
        {
            this.list.Clear();
        }

        /// <summary>
        /// Определяет, содержится ли запись об интеграторах в коллекции.
        /// </summary>
        /// <param name="item">Запись об интеграторах</param>
        /// <returns>true, если запись об интеграторах содержится коллекции</returns>
        public bool Contains(MeasurePointTotalsRecord item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // ContainsValue scans all stored values, so this check is linear in Count.
            // Contains(DateTime) is a key lookup.
            return this.list.ContainsValue(item);
        }

        /// <summary>
        /// Определяет, содержится ли запись об интеграторах в коллекции.
        /// </summary>
        /// <param name="dateTime">Дата записи об интеграторах</param>
        /// <returns>true, если запись об интеграторах содержится коллекции</returns>
        public bool Contains(DateTime dateTime)
        {
            return this.list.ContainsKey(dateTime);
        }

        /// <summary>
        /// Выполняет поиск записи об интеграторах с указанной датой в коллекции.
        /// </summary>
        /// <param name="dateTime">Дата записи об интеграторах</param>
        /// <returns>Запись или <c>null</c> при поиске записи, если записи с заданной датой в коллекции не существует</returns>
        public MeasurePointTotalsRecord Find(DateTime dateTime)
        {
            MeasurePointTotalsRecord result;
            if (!this.list.TryGetValue(dateTime, out result))
            {
                // A missing date returns null instead of throwing, so callers must check the
                // result.
                return null;
            }

            return result;
        }

        /// <summary>
        /// Копирует содержимое коллекции в массив.
        /// </summary>
        /// <param name="array">Целевой массив</param>
        /// <param name="arrayIndex">Целевой индекс массива</param>
        public void CopyTo(MeasurePointTotalsRecord[] array, int arrayIndex)
        {
            list.Values.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Возвращает итератор коллекции.
        /// </summary>
        public IEnumerator<MeasurePointTotalsRecord> GetEnumerator()
        {
            return list.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return list.Values.GetEnumerator();
        }
    }
}
