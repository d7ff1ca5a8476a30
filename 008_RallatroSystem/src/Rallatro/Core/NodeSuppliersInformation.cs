using Rallatro.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет информацию о ресурсоснабжающих организациях объекта учета.
    /// </summary>
    public class NodeSuppliersInformation
    {
        /// <summary>
        /// Получает информацию о ресурсоснабжающей организации указанного типа.
        /// </summary>
        public NodeSupplier this[SystemType type]
        {
            // Throws KeyNotFoundException for SystemType.None, the only value without an entry.
            get { return innerList[type]; }
        }

        /// <summary>
        /// Получает информацию о ресурсоснабжающей организации централизованного
        /// теплоснабжения.
        /// </summary>
        public NodeSupplier Heat
        {
            get { return innerList[SystemType.Heat]; }
        }

        /// <summary>
        /// Получает информацию о ресурсоснабжающей организации горячего водоснабжения.
        /// </summary>
        public NodeSupplier HotWater
        {
            get { return innerList[SystemType.HotWater]; }
        }

        /// <summary>
        /// Получает информацию о ресурсоснабжающей организации холодного водоснабжения.
        /// </summary>
        public NodeSupplier ColdWater
        {
            get { return innerList[SystemType.ColdWater]; }
        }

        /// <summary>
        /// Получает информацию о ресурсоснабжающей организации централизованного
        /// парораспределения.
        /// </summary>
        public NodeSupplier Steam
        {
            get { return innerList[SystemType.Steam]; }
        }

        /// <summary>
        /// Получает информацию о ресурсоснабжающей организации подачи газа.
        /// </summary>
        public NodeSupplier Gas
        {
            get { return innerList[SystemType.Gas]; }
        }

        /// <summary>
        /// Получает информацию о ресурсоснабжающей организации подачи электроэнергии.
        /// </summary>
        public NodeSupplier Electricity
        {
            get { return innerList[SystemType.Electricity]; }
        }

        /// <summary>
        /// Получает информацию о ресурсоснабжающей организации канализации.
        /// </summary>
        public NodeSupplier Sewage
        {
            get { return innerList[SystemType.Sewage]; }
        }

        internal bool IsModified
        {
            // True when the supplier information of any system has changed.
            get { return innerList.Values.Any(x => x.IsModified); }
        }

        private Dictionary<SystemType, NodeSupplier> innerList =
            new Dictionary<SystemType, NodeSupplier>();

        internal NodeSuppliersInformation(Node node)
        {
            // One entry for each SystemType value except None, so the named getters always find
            // their key.
            foreach (var item in EnumUtils.GetValues<SystemType>().Where(x => x != SystemType.None))
            {
                innerList.Add(item, new NodeSupplier(item, node));
            }
        }

        internal void SetSupplierInternal(SystemType systemType, Supplier supplier,
            string contractNumber, DateTime? contractDate, Inspector inspector)
        {
            // Checked here so that None fails with ArgumentException rather than a missing key.
            if (systemType == SystemType.None) throw new ArgumentException("systemType");

            // contractNumber must be non-null because NodeSupplier reads its Length in IsEmpty.
            if (contractNumber == null) throw new ArgumentNullException("contractNumber");

            // Goes through SetPropertiesInternal, so the supplier is not marked modified.
            GetNodeSupplier(systemType).SetPropertiesInternal(
                supplier, contractNumber, contractDate, inspector);
        }

        /// <summary>
        /// Возвращает информацию о ресурсоснабжающей организации указанного типа.
        /// </summary>
        public NodeSupplier GetNodeSupplier(SystemType systemType)
        {
            return innerList[systemType];
        }

        internal NodeSupplier[] List
        {
            // Returns a new array on each call. Changing that array does not affect this object.
            get { return innerList.Values.ToArray(); }
        }

        internal void SetUnmodified()
        {
            foreach (var item in innerList.Values) item.SetUnmodified();
        }
    }
}
