using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Rallatro.Core;

namespace Rallatro.Data
{
    /// <summary>
    /// Представляет коллекцию записей потребления точки учета одного типа данных, упорядоченную по дате/времени.
    /// </summary>
    public class MeasurePointConsumptionRecordCollection : ICollection<MeasurePointConsumptionRecord>
    {
        private readonly SortedDictionary<DateTime, MeasurePointConsumptionRecord> list = new SortedDictionary<DateTime, MeasurePointConsumptionRecord>();

        /// <summary>
        /// Возвращает тип данных записей коллекции.
        /// </summary>
        public DeviceDataType DataType { get; }

        /// <summary>
        /// Возвращает единицы измерения по категориям параметров, в которых сервер вернул данные.
        /// </summary>
        public ReadOnlyDictionary<DataParameterCategory, Unit> DataParameterCategoryUnit { get; internal set; }

        /// <summary>
        /// Возвращает число записей.
        /// </summary>
        public int Count => list.Count;

        /// <summary>
        /// Возвращает false: коллекцию можно изменять.
        /// </summary>
        public bool IsReadOnly => false;

        /// <summary>
        /// Инициализирует пустую коллекцию записей указанного типа данных.
        /// </summary>
        /// <param name="dataType">Тип данных записей.</param>
        public MeasurePointConsumptionRecordCollection(DeviceDataType dataType)
        {
            DataType = dataType;
        }

        /// <summary>
        /// Добавляет запись; запись с той же датой/временем уже не может быть в коллекции.
        /// </summary>
        /// <param name="item">Запись потребления.</param>
        public void Add(MeasurePointConsumptionRecord item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            list.Add(item.DateTime, item);
        }

        /// <summary>
        /// Добавляет записи.
        /// </summary>
        /// <param name="collection">Записи потребления.</param>
        public void AddRange(IEnumerable<MeasurePointConsumptionRecord> collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }

            foreach (var item in collection)
            {
                Add(item);
            }
        }

        /// <summary>
        /// Удаляет запись.
        /// </summary>
        /// <param name="item">Запись потребления.</param>
        /// <returns>true, если запись была удалена.</returns>
        public bool Remove(MeasurePointConsumptionRecord item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            return list.Remove(item.DateTime);
        }

        /// <summary>
        /// Удаляет запись за указанную дату/время.
        /// </summary>
        /// <param name="dateTime">Дата/время записи.</param>
        /// <returns>true, если запись была удалена.</returns>
        public bool Remove(DateTime dateTime) => list.Remove(dateTime);

        /// <summary>
        /// Удаляет все записи.
        /// </summary>
        public void Clear() => list.Clear();

        /// <summary>
        /// Проверяет, содержит ли коллекция запись.
        /// </summary>
        /// <param name="item">Запись потребления.</param>
        public bool Contains(MeasurePointConsumptionRecord item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            return list.TryGetValue(item.DateTime, out var found) && ReferenceEquals(found, item);
        }

        /// <summary>
        /// Возвращает запись за указанную дату/время или null, если ее нет.
        /// </summary>
        /// <param name="dateTime">Дата/время записи.</param>
        public MeasurePointConsumptionRecord Find(DateTime dateTime)
        {
            return list.TryGetValue(dateTime, out var result) ? result : null;
        }

        /// <summary>
        /// Копирует записи в массив, начиная с указанного индекса.
        /// </summary>
        public void CopyTo(MeasurePointConsumptionRecord[] array, int arrayIndex) => list.Values.CopyTo(array, arrayIndex);

        /// <summary>
        /// Возвращает перечислитель записей по возрастанию даты/времени.
        /// </summary>
        public IEnumerator<MeasurePointConsumptionRecord> GetEnumerator() => list.Values.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
