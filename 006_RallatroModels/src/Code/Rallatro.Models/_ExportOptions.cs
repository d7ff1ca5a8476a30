using Rallatro.Data;
using Rallatro.Interop;
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Models
{
    /// <summary>
    /// Параметры экспорта данных в формате dbf
    /// </summary>
    public class DbfExportOptions
    {
        /// <summary>
        /// Для экспортируемых температур указывать ту же дату и время, что и для итоговых значений электроэнергии
        /// </summary>
        public bool ExportTemperaturesAtTotalsDate { get; set; }

        /// <summary>
        /// Экспортировать данные на момент окончания календарных суток
        /// </summary>
        public bool ExportDataAtDayEnd { get; set; }

        /// <summary>
        /// Количество знаков после запятой (по умолчанию = 2)
        /// </summary>
        [Range(1, 4)]
        public byte? DigitCount { get; set; } = 2;
    }

    /// <summary>
    ///  Класс для настройки параметров Xml-экспорта по протоколу 80020
    /// </summary>
    public class Xml80020ExportOptions
    {
        /// <summary>
        /// Расчётная величина, тип на записи для экспорта
        /// </summary>
        public ElectricDataKind ElectricDataKind { get; set; }

        /// <summary>
        /// Расчётная величина, интервал усреднения мощности для экспорта
        /// </summary>
        public ElectricPowerAveraging AveragingInterval { get; set; } = ElectricPowerAveraging.HalfHourly;

        /// <summary>
        /// Код атрибута договора
        /// </summary>
        public string? VatAttributeCode { get; set; }

        /// <summary>
        /// Код атрибута столбца точки учета
        /// </summary>
        public string? CodeAttributeCode { get; set; }

        /// <summary>
        /// Создавать папку для меясца
        /// </summary>
        public bool CreateFolderForMonth { get; set; }

        /// <summary>
        /// Десятичный разделитель
        /// </summary>
        public DecimalSeparator DecimalSeparator { get; set; }

        /// <summary>
        /// Количество цифр после запятой
        /// </summary>
        [Range(0, 4)]
        public int DigitCount { get; set; } = 2;

        /// <summary>
        /// Режим создания файла экспорта
        /// </summary>
        public ExportFileMode FileMode { get; set; }
    }
}
