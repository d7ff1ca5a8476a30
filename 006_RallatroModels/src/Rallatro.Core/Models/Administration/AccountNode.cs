using Rallatro.Administration;
using Rallatro.Core;
using Rallatro.Utils;
using System.Linq;

namespace Rallatro.Models
{
    /// <summary>
    /// Узел учетной записи пользователя системы.
    /// </summary>
    public class AccountNode
    {
        /// <summary>
        /// Идентификатор узла, к которому устанавливается связь.
        /// </summary>
        public int NodeId { get; set; }

        /// <summary>
        /// Режим доступа к точкам учета.
        /// </summary>
        public MeasurePointCheckAccessMode MeasurePointCheckAccessMode { get; set; }

        /// <summary>
        /// Отчетные системы
        /// </summary>
        public SystemType[] AllowedSystemTypes { get; set; }

        /// <summary>
        /// Конструктор с указанием отчетных систем в виде Flags
        /// </summary>
        /// <param name="nodeId">Идентификатор узла</param>
        /// <param name="systemTypeFlags">Отчетные системы в виде Flags</param>
        public AccountNode(int nodeId, SystemType? systemTypeFlags)
        {
            // A null systemTypeFlags leaves AllowedSystemTypes null rather than an empty array.
            NodeId = nodeId;
            // Any SystemType.None item that DeconstructFlags yields is filtered out, so None never
            // appears in AllowedSystemTypes.
            AllowedSystemTypes = systemTypeFlags?.DeconstructFlags(x => x != SystemType.None).ToArray();
        }

        /// <summary>
        /// Конструктор доступный для сериализации. Без параметров.
        /// </summary>
        public AccountNode() { }
    }
}
