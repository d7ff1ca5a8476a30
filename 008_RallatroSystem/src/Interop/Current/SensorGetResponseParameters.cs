/*
 * Serializable response that carries a list of sensors and a list of sensor types.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class SensorGetResponseParameters
    {
        public SensorObject[] SensorList;
        public SensorModelObject[] SensorTypeList;
    }
}
