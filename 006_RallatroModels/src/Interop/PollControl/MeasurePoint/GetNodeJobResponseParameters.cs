using System.Collections.Generic;
using Rallatro.Models;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры ответа на запрос списка заданий на обслуживание оборудования узла учета.
    /// </summary>
    public class GetNodeJobResponseParameters
    {
        /// <summary>
        /// Список заданий.
        /// </summary>
        public NodeJob[] NodeJobList { get; set; }
        /// <summary>
        /// Список сотрудников.
        /// </summary>
        public PublicAccount[] AccountList { get; set; }
        /// <summary>
        /// Список заключений о выполнении заданий.
        /// </summary>
        public NodeJobResolution[] ResolutionList { get; set; }
        /// <summary>
        /// Список типов заданий.
        /// </summary>
        public NodeJobType[] NodeJobTypeList { get; set; }
        /// <summary>
        /// Список инцидентов.
        /// </summary>
        public Incident[] IncidentList { get; set; }
        /// <summary>
        /// Словарь узлов учета.
        /// </summary>
        public Dictionary<int, Node> Nodes { get; set; }
        /// <summary>
        /// Метаданные.
        /// </summary>
        public EntityMetadata[] Metadata { get; set; }
    }
}
