/*
 * Serializable response that carries a single serviceman object.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class GetServicemanResponseParameters 
    {
        public ServicemanObject Serviceman;
    }
}
