using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Результат импорта
    /// </summary>
    public class ImportDataResponseParameters
    {
        /// <summary>
        /// Результат для точек учета
        /// </summary>
        public ImportDataResultMeasurePoint[] MeasurePointResultList { get; set; }

        /// <summary>
        /// Результат обработки архива событий
        /// </summary>
        public ImportEquipmentDataResult[] EquipmentDataResultList { get; set; }
    }

    /// <summary>
    /// Результат импорта за интервал
    /// </summary>
    public class ImportDataResultInterval
    {
        /// <summary>
        /// Тип данных
        /// </summary>
        public Rallatro.Data.DeviceDataType DataType { get; set; }

        /// <summary>
        /// Дата начала
        /// </summary>
        public System.DateTime StartDate { get; set; }

        /// <summary>
        /// Дата окончания
        /// </summary>
        public System.DateTime EndDate { get; set; }

        /// <summary>
        /// Загружено записей в файле
        /// </summary>
        public int FileRecordCount { get; set; }

        /// <summary>
        /// Импортировано записей за интервал
        /// </summary>
        public int ImportedRecordCount { get; set; }
    }

    /// <summary>
    /// Результат импорта для точки учета
    /// </summary>
    public class ImportDataResultMeasurePoint
    {
        /// <summary>
        /// Номер точки учета
        /// </summary>
        public int MeasurePointNumber { get; set; }

        /// <summary>
        /// Идентификатор точки учета
        /// </summary>
        public int MeasurePointId { get; set; }

        /// <summary>
        /// Название точки учета
        /// </summary>
        public string MeasurePointTitle { get; set; }

        /// <summary>
        /// Описание ошибки
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Если true, то была ошибка
        /// </summary>
        public bool IsError
        {
            // Computed, with no setter. It is written when the object is serialized, but any
            // incoming value is not bound back. Change ErrorMessage to change it.
            get
            {
                // Null and empty both mean success. Any other text, even a single space, counts as
                // an error. For example, null gives false, "" gives false, " " gives true and
                // "timeout" gives true.
                return ErrorMessage != null && ErrorMessage.Length > 0;
            }
        }

        /// <summary>
        /// Результат импорта за интервал
        /// </summary>
        public ImportDataResultInterval[] IntervalList { get; set; }
    }

    /// <summary>
    /// Результат импорта архива событий
    /// </summary>
    public class ImportEquipmentDataResult
    {
        /// <summary>
        /// Название модели оборудования
        /// </summary>
        public string EquipmentModelTitle { get; set; }

        /// <summary>
        /// Заводской номер оборудования
        /// </summary>
        public string EquipmentSerialNumber { get; set; }

        /// <summary>
        /// Количество записей в файле
        /// </summary>
        public int DbRecordCount { get; set; }

        /// <summary>
        /// Количество импортированных записей
        /// </summary>
        public int DbImportedRecordCount { get; set; }

        /// <summary>
        /// Количество записей событий в файле
        /// </summary>
        public int EventsRecordCount { get; set; }

        /// <summary>
        /// Количество импортированных записей событий
        /// </summary>
        public int EventsImportedRecordCount { get; set; }
    }
}
