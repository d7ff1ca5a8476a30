using Rallatro.Interop;

namespace Rallatro.Models
{
    /// <summary>
    /// Пользовательский параметр диагностии точки учета
    /// </summary>
    public class MeasurePointUserDiagParam : UserDiagParam
    {
        /// <summary>
        /// Идентификатор точки учета
        /// </summary>
        public int MeasurePointId { get; set; }

        public MeasurePointUserDiagParam()
        { }

        /// <summary>
        /// Copies the given parameter through the base constructor, then binds the copy to the
        /// measure point.
        /// </summary>
        public MeasurePointUserDiagParam(int measurePointId, UserDiagParam param)
            : base(param)
        {
            MeasurePointId = measurePointId;
        }
    }
}
