/*
 * Options for HTML export: the template type, the section order number, the file name format and
 * whether the system is added to the serial.
 */
namespace Rallatro.Models
{
    public class HtmlExportParameters
    {
        public string ReportTemplateType { get; set; }

        public byte SectionOrderNumber { get; set; }

        public string FileNameFormat { get; set; }

        public bool AddSystemToSerial { get; set; }
    }
}
