using System;
using Rallatro.Data;

namespace Rallatro.Models.Analysis
{
    /// <summary>
    ///     Информация по контрактному анализу в сутках (строка таблицы).
    /// </summary>
    public class ContractAnalysisDataObject
    {
        /// <summary>
        ///     Дата данных.
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        ///     Отчетный параметр.
        /// </summary>
        public DataParameter Parameter { get; set; }

        /// <summary>
        ///     Договор, кВт.
        /// </summary>
        public float? Contract { get; set; }

        /// <summary>
        ///     Допустимый лимит (Договор * 1.07), кВт.
        /// </summary>
        public float? Limit { get; set; }

        /// <summary>
        ///     Плановый договор, кВт.
        /// </summary>
        public float? EnergoContract { get; set; }

        /// <summary>
        ///     Потребление, кВт.
        /// </summary>
        public float? Consumption { get; set; }

        /// <summary>
        ///     Температура наружного воздуха, °С.
        /// </summary>
        public float? T_outdoor { get; set; }
    }
}
