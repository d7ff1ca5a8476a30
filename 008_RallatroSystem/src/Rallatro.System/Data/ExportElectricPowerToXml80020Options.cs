/*
 * Mutable options for exporting electric power to XML 80020. Defaults are four digits, consumption
 * data, default averaging and UseInnFromAttribute off. Both attribute codes start as null.
 */
using Rallatro.Models;

namespace Rallatro.Data
{
    public class ExportElectricPowerToXml80020Options
    {
        public bool UseInnFromAttribute { get; set; } = false;
        public string AttributeCode { get; set; }
        public string CodeAttributeCode { get; set; }
        public ElectricPowerAveraging AveragingInterval { get; set; } = ElectricPowerAveraging.Default;
        public int DigitCount { get; set; } = 4;
        public ElectricDataKind ElectricDataKind { get; set; } = ElectricDataKind.Consumption;
        public DecimalSeparator DecimalSeparator { get; set; }
    }
}
