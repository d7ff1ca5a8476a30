using System;
using Rallatro.Models;

namespace Rallatro.Interop
{
    /// <summary>
    /// Pairs a parameter's editable description with its current value, which may be absent.
    /// </summary>
    public class ReportParameterResponse
    {
        /// <summary>
        /// Шаблон, свойства отчёта для редактирования его параметра,
        /// клиент должен уметь редактировать данный тип и Type == Id
        /// </summary>
        public ReportParameterProperty Property { get; set; }

        /// <summary>
        /// Параметр отчёта, может быть NULL, если клиент только проверяет свойства и не на бэкэнде
        /// </summary>
        public ReportParameter Value { get; set; }
    }
}
