/*
 * Request payload naming one measure point by a nullable identifier, which may be left unset.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class GetMeasurePointLastConsumptionRequestParameters
    {
        /// <summary>
        /// Идентификатор точки учета
        /// </summary>
        public int? MeasurePointId;
    }
}
