using System;
using Rallatro.Models;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры запроса на изменение измерительнйо точки.
    /// </summary>
    public class EditMeasurePointRequestParameters
    {
        /// <summary>
        /// Измерительная точка. Если точка новая, то будет создана.
        /// </summary>
        public MeasurePoint MeasurePoint { get; set; }
        /// <summary>
        /// Дата изменения состояния коммерческого учета точки. При <c>null</c> будет использоваться текущая дата.
        /// </summary>
        public DateTime? StatusChangeDate { get; set; }
        /// <summary>
        /// Утечки на энергоносителях точки учета (контрактные нормы потребления и утечки).
        /// </summary>
        public HeatLoss[] HeatLoss { get; set; }
        /// <summary>
        /// <c>true</c> - задана привязка к устройству, <c>false</c> - отвязать ТУ от устройства.
        /// </summary>
        public bool SetDevice { get; set; }
        /// <summary>
        /// Данные о привязке.
        /// </summary>
        public DeviceMeasurePointLink Device { get; set; }
        /// <summary>
        /// Привязка отчетов к измерительно точке.
        /// </summary>
        public MeasurePointReport[] MeasurePointReports { get; set; }
        /// <summary>
        /// Список связей дата-параметр.
        /// </summary>
        public MeasurePointDataCopySettings[] DataCopySettings { get; set; }
        /// <summary>
        /// Выражения.
        /// </summary>
        public ParameterExpression[] Expressions { get; set; }
        /// <summary>
        /// Атрибуты точки учета.
        /// </summary>
        public MeasurePointCustomAttribute[] MeasurePointCustomAttributes { get; set; }
        /// <summary>
        /// Диагностические параметры.
        /// </summary>
        public MeasurePointDiagParameters Diag { get; set; }
        /// <summary>
        /// <c>true</c> - принудительное изменение, когда есть конфликты настроек (например привязка к занятому устройству или регистрам устройства).
        /// </summary>
        public bool Force { get; set; }
    }
}
