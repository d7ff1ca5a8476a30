using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Rallatro.Data
{
    /// <summary>
    ///     Представляет запись в некотором наборе данных. Запись имеет дату и время, а также значения всех параметров устройства.
    /// </summary>
    public class DataRecord : IEnumerable<KeyValuePair<DataParameter, ValueAndAttributes>>
    {
        /// <summary>
        ///     Получает или задает дату и время записи.
        /// </summary>
        public DateTime DateTime { get; protected set; }

        /// <summary>
        /// Получает значение параметра с указанным именем.
        /// </summary>
        /// <param name="param">Параметр.</param>
        /// <returns>Значение параметра или null, если такого значения нет.</returns>
        public double? GetValue(DataParameter param)
        {
            return GetValueEx(param)?.Value;
        }

        /// <summary>
        /// Returns null when the parameter is not in the record, so callers must check for null
        /// before reading attributes.
        /// </summary>
        public ValueAndAttributes GetValueEx(DataParameter param)
        {
            ValueAndAttributes result;
            return values.TryGetValue(param, out result) ? result : null;
        }

        /// <summary>
        /// Получает параметр по имени (в соответствии с XML-схемой обмена данными).
        /// </summary>
        /// <param name="paramName">Имя параметра (в соответствии с XML-схемой обмена данными).</param>
        /// <returns>Значение парамера в записи или null, если значения нет.</returns>
        [Obsolete("Получение параметров по строковому имени будет удалено в одной из ближайших версий. Для получения параметра используйте перечисление DataParameter")]
        public double? GetValue(string paramName)
        {
            // Goes through Enum.Parse, so the name must match a DataParameter member. A null,
            // empty or unknown name throws instead of returning null.
            return GetValue(GetDataParameterByName(paramName));
        }

        /// <summary>
        /// Задает значение параметра. Если для параметра задано значение null, то он удаляется из записи.
        /// </summary>
        /// <param name="param">Параметр.</param>
        /// <param name="value">Значение.</param>
        public void SetValue(DataParameter param, double? value)
        {
            // A null value deletes the entry instead of storing an empty one. Because of this,
            // Contains is true only for parameters that hold a value.
            if (value == null)
                RemoveValue(param);
            else
                SetValueEx(param, new ValueAndAttributes(value.Value, false));
        }

        /// <summary>
        /// Задает значение параметра и его атрибуты. Если для параметра задано значение null, то он удаляется из записи.
        /// </summary>
        /// <param name="param">Параметр.</param>
        /// <param name="va">Значение с атрибутами.</param>
        public virtual void SetValueEx(DataParameter param, ValueAndAttributes va)
        {
            // Overwrites any earlier value and attributes of the same parameter. Each parameter
            // keeps at most one entry.
            if (va == null)
                RemoveValue(param);
            else
                values[param] = va;
        }

        /// <summary>
        /// Internal overload that builds the attribute set in one step. Flags left out default to
        /// false.
        /// </summary>
        internal void SetValueEx(DataParameter param, double value, bool isBad = false, bool isCalc = false, bool isInterpolated = false, bool isReset = false)
        {
            values[param] = new ValueAndAttributes(value, isBad)
                            {
                                IsInterpolated = isInterpolated,
                                IsCalc = isCalc,
                                IsReset = isReset
                            };
        }

        /// <summary>
        /// Удаляет параметр из записи.
        /// </summary>
        /// <param name="param">Параметр.</param>
        public void RemoveValue(DataParameter param)
        {
            values.Remove(param);
        }

        /// <summary>
        /// Indexer by descriptor. Only the descriptor's DataParameter is used, so two descriptors
        /// with the same parameter share one entry.
        /// </summary>
        public ValueAndAttributes this[DataParameterDescriptor param]
        {
            get { return GetValueEx(param.DataParameter); }
            set { SetValueEx(param.DataParameter, value); }
        }

        public double? this[DataParameter param]
        {
            get { return GetValue(param); }
            set { SetValue(param, value); }
        }

        /// <summary>
        /// Получает значение параметра в записи по имени (в соответствии с XML-схемой обмена данными).
        /// </summary>
        [Obsolete("Получение параметров по строковому имени будет удалено в одной из ближайших версий. Для получения параметра используйте перечисление DataParameter")]
        public double? this[string paramName] => GetValue(paramName);

        /// <summary>
        /// Возвращает true, если значение параметра отсутствует или равно null.
        /// </summary>
        /// <param name="parameter">Параметр.</param>
        /// <returns>
        /// True, если значение параметра отсутствует или равно null.
        /// </returns>
        public bool IsNull(DataParameter parameter)
        {
            return !(GetValue(parameter).HasValue);
        }

        /// <summary>
        /// Возвращает true, если значение параметра отсутствует или равно null.
        /// </summary>
        /// <param name="paramName">Имя параметра (в соответствии с XML-схемой обмена данными).</param>
        /// <returns>
        /// True, если значение параметра отсутствует или равно null.
        /// </returns>
        [Obsolete("Получение параметров по строковому имени будет удалено в одной из ближайших версий. Для получения параметра используйте перечисление DataParameter")]
        public bool IsNull(string paramName)
        {
            return IsNull(GetDataParameterByName(paramName));
        }

        /// <summary>
        /// Возвращает перечислитель для коллекции параметров.
        /// </summary>
        /// <returns>Перечислитель для коллекции параметров с их значениями.</returns>
        public IEnumerator<KeyValuePair<DataParameter, ValueAndAttributes>> GetEnumerator()
        {
            return values.GetEnumerator();
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return values.GetEnumerator();
        }

        public bool Contains(DataParameter dataParameter)
        {
            return values.ContainsKey(dataParameter);
        }

        /// <summary>
        /// Holds one entry per parameter. Derived classes write to it directly, and that bypasses
        /// the null-removal rule in SetValueEx.
        /// </summary>
        protected Dictionary<DataParameter, ValueAndAttributes> values = new Dictionary<DataParameter, ValueAndAttributes>();

        static DataParameter GetDataParameterByName(string paramName)
        {
            // Enum.Parse is case-sensitive here and also accepts numeric strings. An unknown name
            // throws ArgumentException.
            if (String.IsNullOrEmpty(paramName))
                throw new ArgumentException("paramName");
            return (DataParameter)Enum.Parse(typeof(DataParameter), paramName);
        }

        public bool IsBad
        {
            // The Count check is needed because All returns true on an empty sequence. Without it,
            // an empty record would count as bad.
            get { return values.Values.Count > 0 && values.Values.All(x => x.IsBad); }
        }

        public bool IsCalculated
        {
            // Same empty-record guard as IsBad: a record with no values is never reported as
            // calculated.
            get { return values.Values.Count > 0 && values.Values.All(x => x.IsCalc); }
        }
    }
}
