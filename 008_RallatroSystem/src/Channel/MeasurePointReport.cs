using System;
using Rallatro.Reports;

namespace Rallatro.Core
{
	/// <summary>
	/// Контейнирует <see cref="Rallatro.Reports.Report"/> и <see cref="Rallatro.Reports.ReportTemplate"/>, являющиеся отчетом точки учета.
	/// </summary>
	public class MeasurePointReport
	{
		/// <summary>
		/// The constructors never set IsModified, so a newly built instance reports unmodified.
		/// Only the property setters mark it.
		/// </summary>
		private Report report;
		private ReportTemplate reportTemplate;

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="MeasurePointReport"/> со старыми значениями.
		/// </summary>
		/// <param name="report">Объект <see cref="Rallatro.Reports.Report"/> отчета.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="report"/> - это <see langword="null"/>.</exception>
		public MeasurePointReport(Report report)
		{
			if (report == null) {
				throw new ArgumentNullException("report");
			}
			this.report = report;
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="MeasurePointReport"/> со старым значением отчета.
		/// </summary>
		/// <param name="report">Объект <see cref="Rallatro.Reports.Report"/> отчета.</param>
		/// <param name="reportTemplate">Объект <see cref="Rallatro.Reports.ReportTemplate"/> шаблона отчета.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="report"/> или <paramref name="reportTemplate"/> - это <see langword="null"/>.</exception>
		/// <exception cref="System.ArgumentException">Этот <paramref name="reportTemplate"/> принадлежит другому серверу.</exception>
		public MeasurePointReport(Report report, ReportTemplate reportTemplate)
			: this(report)
		{
			if (reportTemplate == null) {
				throw new ArgumentNullException("reportTemplate");
			}

			// This runs after this(report), so this.report is already known to be non-null. The
			// template must belong to the same server as the report.
			if (!reportTemplate.BelongsTo(this.report.Server)) {
				throw new ArgumentException("Этот шаблон отчета принадлежит другому серверу.", "reportTemplate");
			}

			this.reportTemplate = reportTemplate;
		}

		/// <summary>
		/// Возвращает или задает объект <see cref="Rallatro.Reports.Report"/> отчета.
		/// </summary>
		/// <value>Объект <see cref="Rallatro.Reports.Report"/> отчета.</value>
		/// <exception cref="System.ArgumentNullException">Свойству задано значение <see langword="null"/>.</exception>
		public Report Report {
			get { return report; }
			set {
				if (value == null) {
					throw new ArgumentNullException("value");
				}
				report = value;
				IsModified = true;
			}
		}

		/// <summary>
		/// Возвращает или задает <see cref="Rallatro.Reports.ReportTemplate"/> объект, определяющий формат отчета.
		/// </summary>
		/// <value>Объект <see cref="Rallatro.Reports.ReportTemplate"/>, определяющий формат отчета.</value>
		/// <exception cref="System.ArgumentException">Этот шаблон отчета принадлежит другому серверу.</exception>
		public ReportTemplate ReportTemplate {
			get { return reportTemplate; }
			set {
				// Null is accepted here and clears the template, unlike the two-argument
				// constructor, which rejects null. Only a non-null template is checked against the
				// server.
				if (value != null) {
					if (!value.BelongsTo(report.Server)) {
						throw new ArgumentException("Этот отчет принадлежит другому серверу.", "value");
					}
				}
				reportTemplate = value;
				// IsModified is set even when the assigned template equals the current one.
				IsModified = true;
			}
		}

		/// <summary>
		/// Возвращает значение, указывающее, изменена ли точка учета.
		/// </summary>
		/// <value>
		/// <c>true</c>, если точка учета была изменена; в противном случае <c>false</c>.
		/// </value>
		public bool IsModified { get; private set; }

		internal void SetUnmodified()
		{
			IsModified = false;
		}
	}
}
