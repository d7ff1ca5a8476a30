/*
 * Holds a time zone as a short offset and a title, and ToString returns the title for display.
 */
using Rallatro.Serialization;
using Rallatro.Utils;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class TimeZoneInformation
    {
        public short Offset;
        public string Title;

        public override string ToString()
        {
            return Title;
        }
    }
}
