namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры ответа на запрос измерительной точки.
    /// </summary>
    public class SaveMeasurePointResponseParameters : BaseSaveResponseParameters
    {
        /// <summary>
        /// Номер измерительной точки.
        /// </summary>
        public int? Number { get; set; }
    }
}
