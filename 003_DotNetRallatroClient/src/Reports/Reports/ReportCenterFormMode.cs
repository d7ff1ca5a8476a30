using System.ComponentModel;

namespace Rallatro.Reports
{
    /// <summary>
    /// Режим отображения формы Центра Отчетов.
    /// </summary>
    public enum ReportCenterFormMode
    {
        /// <summary>
        /// Просмотр готовых отчетов.
        /// </summary>
        [Description("Просмотр готовых отчетов")]
        ViewPrepared = 0,

        /// <summary>
        /// Формирование новых отчетов.
        /// </summary>
        [Description("Формирование новых отчетов")]
        CreateNew = 1
    }
}
