using System.ComponentModel;

namespace Rallatro.Administration
{
    public enum ReportPrintCenterMode : byte
    {
        /// <summary>
        /// Просмотр отчётов, сформированных ранее и сохранённых в базу данных
        /// </summary>
        [Description("Печать готовых отчетов")]
        ViewPrepared,

        /// <summary>
        /// Создание отчётов из шаблонов
        /// </summary>
        [Description("Печать новых отчетов")]
        CreateNew,

        /// <summary>
        /// ViewRequiresApprovalReports is fixed at 7, and no member uses 2 to 6.
        /// </summary>
        [Description("Подтверждение для рассылки")]
        ViewRequiresApprovalReports = 7
    }
}
