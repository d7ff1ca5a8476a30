using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Represents poll task information and schedule settings.
    /// </summary>
    [RallatroSerializable]
    public class PollTaskProperties
    {
        /// <summary>
        /// DeviceId and DeviceNetworkId are nullable, so either can be absent.
        /// </summary>
        public int Id;
        public string Title;
        public int? DeviceId;
        public int? DeviceNetworkId;
        public string DeviceTitle;
        public MeasurePointObject[] MeasurePoints;
    }
}
