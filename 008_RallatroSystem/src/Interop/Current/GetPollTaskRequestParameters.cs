/*
 * Serializable request that selects a poll task by an optional task id or an optional measure
 * point id.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class GetPollTaskRequestParameters
    {
        public int? Id;
        public int? MeasurePointId;
    }
}
