using System;
using System.ComponentModel;

namespace Rallatro.Common
{
    /// <summary>
    /// Типы значений параметров отчетов
    /// </summary>
    public enum ReportParameterValueType : Byte
    {
        /// <summary>
        /// Тип не задан
        /// </summary>
        [Description("Тип не задан")]
        None = 0,
        /// <summary>
        /// Строка
        /// </summary>
        [Description("Строка")]
        String = 1,
        /// <summary>
        /// Дата/время
        /// </summary>
        [Description("Дата/время")]
        DateTime = 2,
        /// <summary>
        /// Целое
        /// </summary>
        [Description("Целое")]
        Integer = 3,
        /// <summary>
        /// Вещественное
        /// </summary>
        [Description("Вещественное")]
        Double = 4,
        /// <summary>
        /// Логическое
        /// </summary>
        [Description("Логическое")]
        Boolean = 5
    }
}
