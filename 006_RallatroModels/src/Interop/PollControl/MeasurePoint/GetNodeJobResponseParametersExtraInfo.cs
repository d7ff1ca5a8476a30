using System.Collections.Generic;
using Rallatro.Models;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры ответа на запрос списка заданий на обслуживание оборудования узла учета.
    /// </summary>
    public class GetNodeJobResponseParametersExtraInfo
    {
        /// <summary>
        /// Параметры ответа на запрос списка заданий на обслуживание оборудования узла учета
        /// </summary>
        public GetNodeJobResponseParameters GetNodeJobResponseParameters { get; set; }
        /// <summary>
        /// Список точек учета.
        /// </summary>
        public Dictionary<int, MeasurePoint> MeasurePoints { get; set; }
        /// <summary>
        /// Список заказчиков.
        /// </summary>
        public Dictionary<int, Customer> Customers { get; set; }
        /// <summary>
        /// Список поставщиков.
        /// </summary>
        public Dictionary<int, ServiceCompany> ServiceCompanies { get; set; }
    }
}
