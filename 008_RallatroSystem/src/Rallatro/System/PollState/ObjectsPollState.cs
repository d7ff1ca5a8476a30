namespace Rallatro.Data.PollState
{
    /// <summary>
    /// Предоставляет информацию об опросе точек учета и родительских объектов.
    /// </summary>
    public class ObjectsPollState
    {
        #region Properties

        /// <summary>
        /// Возвращает информацию об опросе точек учёта.
        /// </summary>
        public PollState MeasurePointsPollState { get; set; }

        /// <summary>
        /// Возвращает информацию об опросе родительских объектов.
        /// </summary>
        public PollState ParentObjectsPollState { get; set; }

        #endregion
    }
}
