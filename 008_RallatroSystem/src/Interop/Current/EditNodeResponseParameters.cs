/*
 * Serializable response that returns the ids of counters created while a node was edited.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class EditNodeResponseParameters
    {
        public int[] CreatedCounterIds;
    }
}
