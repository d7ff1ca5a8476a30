namespace Rallatro.Administration
{
    /// <summary>
    /// Определяет способ проверки права на точку учёта
    /// </summary>
    public enum MeasurePointCheckAccessMode : byte
    {
        /// <summary>
        /// При запросе точки будет задействован тип доступа, определённый параметрами точки
        /// </summary>
        SystemType = 0,

        /// <summary>
        /// Проверка прав будет выполнена на основании SpecifiedCheckAccessType
        /// </summary>
        Explicit = 1
    }
}
