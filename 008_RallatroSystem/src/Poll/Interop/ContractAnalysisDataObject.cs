namespace Rallatro.Interop
{
    using System;
    using Rallatro.Data;
    using Rallatro.Serialization;

    /// <summary>
    /// Содержит результат расчета договорной и фактической величины потребления параметра.
    /// </summary>
    [RallatroSerializable]
    public class ContractAnalysisDataObject
    {
        /// <summary>
        /// Дата, на которую произведен расчет
        /// </summary>
        public DateTime Date;
        /// <summary>
        /// Контролируемый параметр
        /// </summary>
        public MeasuredParameter Parameter;
        /// <summary>
        /// Договорная величина потребления
        /// <para>Если данных для расчета недостаточно, значение равно <b>null</b>.</para>
        /// </summary>
        public float? Contract;
        /// <summary>
        /// Измеренная величина потребления
        /// <para>Если данных для расчета недостаточно, значение равно <b>null</b>.</para>
        /// </summary>
        public float? Consumption;
    }
}
