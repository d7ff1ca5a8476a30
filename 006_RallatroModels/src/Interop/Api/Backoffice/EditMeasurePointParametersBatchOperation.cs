using Rallatro.Data;
using Rallatro.Models;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры редактирования точки учета для групповой операции.
    /// </summary>
    public class EditMeasurePointParametersBatchOperation
    {
        /// <summary>
        /// Установка статуса обслуживания.
        /// </summary>
        public SetServicingStatusBatchOperation SetServicingStatus { get; set; }

        /// <summary>
        /// Установка даты ввода в эксплуатацию.
        /// </summary>
        public SetAdmissionDateBatchOperation SetAdmissionDate { get; set; }

        /// <summary>
        /// Установка параметров копирования.
        /// </summary>
        public SetMeasurePointDataCopyBatchOperation TcwDataCopy { get; set; }

        /// <summary>
        /// Установка параметров копирования.
        /// </summary>
        public SetMeasurePointDataCopyBatchOperation ToutdoorDataCopy { get; set; }

        /// <summary>
        /// Установка комментария.
        /// </summary>
        public string SetComment { get; set; }

        /// <summary>
        /// Установка типов данных для выполнения диагностики.
        /// </summary>
        public DeviceDataType[] DiagDataTypes { get; set; }

        /// <summary>
        /// Установка признака «отображать расчетные значения».
        /// </summary>
        public bool? ShowCalculatedValues { get; set; }

        /// <summary>
        /// Установка признака «отображать значения, выходящие за границы диапазона».
        /// </summary>
        public bool? ShowBadValues { get; set; }

        /// <summary>
        /// Установка настроек расчета и хранения.
        /// </summary>
        public MeasurePointCalcAndStorageObject CalcAndStorage { get; set; }

        /// <summary>
        /// Час, когда начинается сбор и расчет показаний
        /// </summary>
        public byte? ReportingHour { get; set; }

        /// <summary>
        /// День месяца, когда начинается сбор и расчет показаний
        /// </summary>
        public byte? ReportingDay { get; set; }

        /// <summary>
        /// Способ сбора и расчёта показаний
        /// </summary>
        public ReportingHourMode ReportingHourMode { get; set; }
    }
}
