using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using Rallatro.Models;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры запроса на создание выгрузки по МДС 34-32.2007
    /// </summary>
    public class ExportNodesToXml80020RequestParameters
    {
        /// <summary>
        /// Идентификаторы объектов учета для выгрузки показаний.
        /// </summary>
        [Required]
        [MinLength(1)]
        public int[] NodeIds { get; set; }

        /// <summary>
        /// Опции выгрузки по МДС 34-32.2007
        /// </summary>
        [Required]
        public Xml80020ExportOptions Options { get; set; }
    }
}
