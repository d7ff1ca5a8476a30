using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Contains an information from 'Other' section.
    /// </summary>
    [RallatroSerializable]
    public class SystemParametersOther
    {
        public short LocalTimeZoneOffset;
        public string WebSiteAddress = "";
    }
}
