using System;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Data;
using Rallatro.Models.Annotations;
using Rallatro.Reports;

namespace Rallatro.Models.Reporting
{
    /// <summary>
    /// Excluded from generated documentation. The Column attribute stores EntityType in an int
    /// column whatever the enum's underlying type. EntityId may be null. SerializedMetadata holds
    /// JSON text, which this type neither parses nor validates.
    /// </summary>
    [DocIgnore]
    public class ReportMetadata
    {
        /// <summary>
        ///     Идентификатор.
        /// </summary>  
        public int Id { get;  set; }

        /// <summary>
        ///     Идентификатор отчета.
        /// </summary>
        public int ReportId { get;  set; }

        /// <summary>
        ///     Тип сущности.
        /// </summary>
        [Column(TypeName = "int")]
        public ReportEntity EntityType { get; set; }

        /// <summary>
        ///     Тип прибора учета.
        /// </summary>
        public DeviceDataType DataType { get; set; }

        /// <summary>
        ///     Идентификатор сущности.
        /// </summary>
        public int? EntityId { get; set; }

        /// <summary>
        ///     Дата и время.
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        ///     Дата начала периода.
        /// </summary>
        public DateTime PeriodStart { get; set; }

        /// <summary>
        ///     Дата окончания периода.
        /// </summary>
        public DateTime PeriodEnd { get; set; }

        /// <summary>
        ///     Сериализованные в JSON метаданные отчета. Метаданные формируются для каждой комбинации объект + вся отмеченная в скрипте генерации информация.
        /// </summary>
        public string SerializedMetadata { get; set; }
    }
}
