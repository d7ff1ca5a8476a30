using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using Rallatro.Data;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры запроса на выгрузку показаний приборов учета.
    /// </summary>
    public class ExportDataRequestParameters
    {
        /// <summary>
        /// Номера точек учета для выгрузки показаний.
        /// </summary>
        [Required]
        [MinLength(1)]
        public int[] MeasurePointNumbers { get; set; }

        /// <summary>
        /// Типы выгружаемых показаний.
        /// </summary>
        [Required]
        [MinLength(1)]
        public DeviceDataType[] DataTypes { get; set; }
    }
}
