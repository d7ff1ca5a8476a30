using Rallatro.Reports;
using System;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет отчет, находящийся в распоряжении объекта учета.
    /// </summary>
    public class NodeReport
    {
        /// <summary>
        /// Получает или задает отчет.
        /// </summary>
        public Report Report
        {
            get { return report; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");

                report = value;
            }
        }

        /// <summary>
        /// Получает или задает назначенный шаблон отчета, доступный только при сохранении
        /// объекта учета. Для обновленного значения необходимо заново считать объект учета.
        /// </summary>
        public ReportTemplate ReportTemplate
        {
            get { return reportTemplate; }
            set
            {
                // A null template is allowed and clears the assignment. A non-null one must belong
                // to the same server as the report.
                if (value != null && !value.BelongsTo(report.Server))
                {
                    throw new ArgumentException(
                        "Этот отчет принадлежит другому серверу.", "value");
                }

                reportTemplate = value;
                // Set even when the new value equals the current one. Only the template assignment
                // marks this object as modified.
                IsModified = true;
            }
        }

        Report report;
        ReportTemplate reportTemplate;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="NodeReport"/>.
        /// </summary>
        /// <param name="report">Настраиваемый отчет.</param>
        /// <exception cref="ArgumentNullException"><see cref="Report"/> равно
        /// <b>null</b>.</exception>
        public NodeReport(Report report)
        {
            if (report == null) throw new ArgumentNullException("report");

            this.report = report;
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="NodeReport"/>.
        /// </summary>
        /// <param name="report">Настраиваемый отчет.</param>
        /// <param name="reportTemplate">Шаблон отчета.</param>
        /// <exception cref="ArgumentNullException"><paramref name="report"/> или 
        /// <paramref name="reportTemplate"/> равно <b>null</b>.</exception>
        /// <exception cref="ArgumentException">
        /// <paramref name="reportTemplate"/> принадлежит другому серверу.</exception>
        public NodeReport(Report report, ReportTemplate reportTemplate)
            : this(report)
        {
            // Unlike the setter, this constructor does not accept a null template.
            if (reportTemplate == null) throw new ArgumentNullException("reportTemplate");

            // this.report was already checked by the chained constructor, so report.Server can be
            // read here.
            if (!reportTemplate.BelongsTo(this.report.Server))
            {
                throw new ArgumentException(
                    "Этот шаблон отчета принадлежит другому серверу.", "reportTemplate");
            }

            this.reportTemplate = reportTemplate;
        }

        /// <summary>
        /// Возвращает значение, показывающее, отличается ли данный элемент от соответствующего
        /// существующего объекта на сервере.
        /// </summary>
        public bool IsModified { get; private set; }

        internal void SetUnmodified()
        {
            IsModified = false;
        }
    }
}
