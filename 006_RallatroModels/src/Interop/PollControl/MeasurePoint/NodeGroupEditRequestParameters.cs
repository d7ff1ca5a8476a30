using System.ComponentModel.DataAnnotations;
using Rallatro.Models;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры запроса на редактирование группы.
    /// </summary>
    public class NodeGroupEditRequestParameters
    {
        /// <summary>
        /// Группа для создания или редактирования.
        /// </summary>
        [Required]
        public NodeGroup NodeGroup { get; set; }
        /// <summary>
        /// Список идентификаторов измерительных точек, полный список, будет перезаписан имеющийся.
        /// </summary>
        public int[] Nodes { get; set; }
    }
}
