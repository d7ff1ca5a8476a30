/*
 * Serializable response that carries a list of serviceman objects.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class GetServicemanListResponseParameters
    {
        public ServicemanObject[] Servicemen;
    }
}
