using Rallatro.Models;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры ответа на запрос списка узлов.
    /// </summary>
    public class GetNodeListResponseParameters
    {
        /// <summary>
        /// Список узлов учета.
        /// </summary>
        public Node[] Nodes { get; set; }
        /// <summary>
        /// Список измерительных точек.
        /// </summary>
        public MeasurePoint[] MeasurePoints { get; set; }
        /// <summary>
        /// Список ответственных сотрудников.
        /// </summary>
        public Serviceman[] Servicemen { get; set; }
        /// <summary>
        /// Список организаций.
        /// </summary>
        public ServiceCompany[] ServiceCompanies { get; set; }
        /// <summary>
        /// Список заказчиков.
        /// </summary>
        public Customer[] Customers { get; set; }
        /// <summary>
        /// Список поставщиков.
        /// </summary>
        public Supplier[] Suppliers { get; set; }
        /// <summary>
        /// Список привязок между узлами и поставщиками.
        /// </summary>
        public NodeSupplier[] NodeSuppliers { get; set; }
        /// <summary>
        /// Описания сигналов для моделей УСПД.
        /// </summary>
        public NodeSignaling[] Signaling { get; set; }
        /// <summary>
        /// Список регионов.
        /// </summary>
        public Territory[] Territories { get; set; }
    }
}
