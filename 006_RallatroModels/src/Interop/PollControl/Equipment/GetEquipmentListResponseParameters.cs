using Rallatro.Models;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры ответа на запрос списка оборудования.
    /// </summary>
    public class GetEquipmentListResponseParameters
    {
        /// <summary>
        /// Список оборудования, отсортированный по дате регистрации, от поздних к ранним.
        /// </summary>
        public Equipment[] List { get; set; }
        /// <summary>
        /// Список моделей оборудования, относящегося к списку <c>List</c>.
        /// </summary>
        public EquipmentModel[] ModelList { get; set; }
        /// <summary>
        /// Список узлов учета, связанных с оборудованием <c>List</c>.
        /// </summary>
        public Node[] Nodes { get; set; }

        /// <summary>
        /// Список связей между оборудованием и узлами учета.
        /// </summary>
        public NodeEquipment[] NodeEquipment { get; set; }
    }
}
