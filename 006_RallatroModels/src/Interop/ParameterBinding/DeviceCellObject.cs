using System;
using Rallatro.Core.Hardware;
using Rallatro.Data;
using Rallatro.Models;

namespace Rallatro.Interop
{
    /// <summary>
    /// Представляет привязку регистра таблицы к параметру.
    /// </summary>
    public class DeviceCellObject
    {
        /// <summary>
        /// Идентификатор измерительной точки.
        /// </summary>
        public int MeasurePointId { get; set; }

        /// <summary>
        /// Параметр.
        /// </summary>
        public DataParameter Parameter { get; set; }

        /// <summary>
        /// Тип данных регистра.
        /// </summary>
        public DeviceDataType DataType { get; set; }

        /// <summary>
        /// Идентификатор регистра таблиц сохранения.
        /// </summary>
        public Nullable<int> CellId { get; set; }

        /// <summary>
        /// Значение умножителя.
        /// </summary>
        public Single PulseRatio { get; set; }

        /// <summary>
        /// Единица измерения параметра.
        /// </summary>
        public Nullable<Int16> UnitId { get; set; }

        /// <summary>
        /// Идентификатор прибора учета.
        /// </summary>
        public Nullable<Int32> EquipmentId { get; set; }

        /// <summary>
        /// Название регистра изхода таблицы.
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// Код драйвера прибора учета, которому принадлежит регистр.
        /// </summary>
        public String DriverCode { get; set; }

        /// <summary>
        /// <para>Выражение для преобразования значения регистра.</para>
        /// <para>Задается только для привязки нескольких регистров к одному параметру.</para>
        /// </summary>
        public String TransformationExpression { get; set; }

        /// <summary>
        /// Возвращает строковое представление параметра.
        /// </summary>
        /// <returns>Название параметра и регистра таблиц сохранения.</returns>
        public override string ToString()
        {
            return String.Format("{0} - {1}", Parameter, CellId);
        }
    }
}
