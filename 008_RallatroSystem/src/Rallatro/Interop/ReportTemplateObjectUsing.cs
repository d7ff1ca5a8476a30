/*
 * Describes one place where a report template is used: the object's title, identifier and address,
 * the customer title and the report title.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class ReportTemplateObjectUsing
    {
        public string ObjectTitle { get; set; }
        public int ObjectId { get; set; }
        public string ObjectAddress { get; set; }
        public string CustomerTitle { get; set; }
        public string ReportTitle { get; set; }
    };
}
