namespace Rallatro.Interop
{
    /// <summary>
    /// Модель для параметров диагностики типа ИС "Отклонение расхода от ранее выявленной зависимости"
    /// </summary>
    public class ConsumptionDeviationDiagModel
    {
        /// <summary>
        /// Идентификатор параметра в БД
        /// </summary>
        public string Parameter { get; set; }

        /// <summary>
        /// Тип создаваемой ИС
        /// </summary>
        public Rallatro.Diag.IncidentType IncidentType { get; set; }

        /// <summary>
        /// Флаг, обозначающий необходимость включения диагностики в расчетах
        /// </summary>
        public bool? IsEnabled { get; set; } = false;

        /// <summary>
        /// Порог определения ИС со знаком минус. Указывается в относительных единицах, %
        /// </summary>
        public double Threshold { get; set; } = 20;

        /// <summary>
        /// Количество предыдущих дней для расчёта среднего, с учётов данного дня
        /// </summary>
        public int AverageDays { get; set; } = 21;
    }
}
