using System;
using System.Collections.Generic;
using Rallatro.Models;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры запроса на создание или редактирования данных о узле.
    /// </summary>
    public class EditNodeRequestParameters
    {
        /// <summary>
        /// Узел учета, для которого изменяются данные.
        /// </summary>
        public Node Node { get; set; }
        /// <summary>
        /// Связка источников тепла с узлом учета.
        /// </summary>
        public NodeSupplier[] Suppliers { get; set; }
        /// <summary>
        /// Температурный график.
        /// </summary>
        public ContractTemperature ContractTemperature { get; set; }
        /// <summary>
        /// Набор идентификаторов групп, в которые входит данный УУ.
        /// </summary>
        public Int32[] NodeGroups { get; set; }
        /// <summary>
        /// Формула.
        /// </summary>
        public NodeBalanceFormulaObject[] Formulas { get; set; }
        /// <summary>
        /// Шаблоны улчетных документов для данного узла учета.
        /// </summary>
        public SetReportTemplateRequestParameters[] NodeReports { get; set; }
        /// <summary>
        /// Параметры диагностики.
        /// </summary>
        public DiagParam[] DiagParams { get; set; }
        /// <summary>
        /// Упорядоченный список идентификаторов измерительных точек.
        /// </summary>
        public MeasurePointOrder[] MeasurePointOrder { get; set; }

        /// <summary>
        /// Описания сигналов для моделей УСПД.
        /// </summary>
        public NodeSignaling[] Signaling { get; set; }

        /// <summary>
        /// Параметры файлов щитовой.
        /// </summary>
        public PublicFileParameters[] FileParameters { get; set; }

        /// <summary>
        /// Список нестандартных атрибутов.
        /// </summary>
        public ICollection<NodeCustomAttribute> NodeCustomAttributes { get; set; }

        /// <summary>
        /// Список связанных ответственных сотрудников.
        /// </summary>
        public int[] AccountIdArray { get; set; }

        /// <summary>
        /// История переходов в сезон БС.
        /// </summary>
        public NodeSeason[] SeasonHistory { get; set; }
        /// <summary>
        /// Оборудование, привязанное к узлу учета
        /// </summary>
        public EditNodeEquipmentRequest Equipment { get; set; }
    }
}
