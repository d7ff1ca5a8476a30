/*
 * Time zone entry with an offset and a title; ToString returns the title, which is null if unset.
 */
namespace Rallatro.Interop
{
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
