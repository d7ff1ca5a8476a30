using System;
using System.ComponentModel;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет РСО объекта учета и соответствующую инженерную систему.
    /// </summary>
    public class NodeSupplier : INotifyPropertyChanged
    {
        /// <summary>
        /// Максимально допустимое количество символов в номере договора.
        /// </summary>
        public const int MaxContractNumberLength = 20;

        /// <summary>
        /// Событие, возникающее при изменении значения свойства.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Получает инженерную систему.
        /// </summary>
        public SystemType SystemType { get; private set; }

        /// <summary>
        /// Used to check that assigned suppliers belong to the same server as the node.
        /// </summary>
        private Node node;

        /// <summary>
        /// Получает или задает ресурсоснабжающую организацию.
        /// </summary>
        /// <remarks>Если устанавливается <b>null</b> или ресурсоснабжающая организация,
        /// отличная от текущей, поле <see cref="NodeSupplier.Inspector"/>
        /// будет сброшено в <b>null</b>.</remarks>
        public Supplier Supplier
        {
            get { return supplier; }
            set
            {
                if (value != null)
                {
                    // Checked before anything changes, so a rejected supplier leaves Inspector
                    // untouched.
                    if (!value.BelongsTo(node.Server))
                    {
                        throw new ArgumentException(
                            "Эта ресурсоснабжающая организация принадлежит другому серверу.",
                            "value");
                    }

                    // When no supplier is set yet, supplier?.Id is null and differs from any Id,
                    // so the inspector is reset. Keeping the same supplier Id keeps the inspector.
                    if (value.Id != supplier?.Id)
                    {
                        // Assigned through the property so the reset also sets IsModified and
                        // raises PropertyChanged for Inspector.
                        this.Inspector = null;
                    }
                }
                else
                {
                    // Clearing the supplier always clears the inspector, because an inspector
                    // needs a supplier.
                    this.Inspector = null;
                }

                supplier = value;
                // Raised even when the value is unchanged.
                SetModified("Supplier");
            }
        }

        private Supplier supplier = null;

        /// <summary>
        /// Получает или задает номер договора с РСО.
        /// </summary>
        public string ContractNumber
        {
            get { return contractNumber; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");

                // For example, a 20-character number is accepted and 21 characters throw.
                if (value.Length > MaxContractNumberLength)
                {
                    throw new ArgumentException(string.Format(
                        "Длина номера договора не может превышать {0} символов.",
                        MaxContractNumberLength), "value");
                }

                contractNumber = value;
                SetModified("ContractNumber");
            }
        }

        /// <summary>
        /// Starts empty rather than null, because IsEmpty reads its Length.
        /// </summary>
        private string contractNumber = "";

        /// <summary>
        /// Получает или задает дату договора с РСО.
        /// </summary>
        public DateTime? ContractDate
        {
            get { return contractDate; }
            set
            {
                contractDate = value;
                SetModified("ContractDate");
            }
        }

        private DateTime? contractDate = null;

        /// <summary>
        /// Получает или задает инспектора.
        /// </summary>
        /// <remarks>Устанавливать значение можно только в ресурсоснабжающих организациях
        /// установленного типа.</remarks>
        /// <see cref="Supplier"/>
        /// <exception cref="RallatroException">Задан инспектор, когда
        /// соответствующее поле <see cref="NodeSupplier.Supplier"/> равно <b>null</b>.</exception>
        /// <exception cref="RallatroException">Устанавливаемый инспектор не соответствует
        /// выбранной ресурсоснабжающей организации.</exception>
        public Inspector Inspector
        {
            get { return inspector; }
            set
            {
                if (value != null)
                {
                    // These checks apply only to a non-null inspector. Null can always be
                    // assigned.
                    if (supplier == null)
                    {
                        throw new RallatroException(
                            "Нельзя задать инспектора, не задав ресурсоснабжающую организацию.");
                    }

                    if (value.Supplier == null)
                    {
                        throw new ArgumentNullException("Supplier");
                    }

                    // Suppliers are matched by Id, not by instance.
                    if (value.Supplier.Id != supplier.Id)
                    {
                        throw new RallatroException(
                            "РСО инспектора не соответствует установленному РСО.");
                    }
                }

                inspector = value;
                SetModified("Inspector");
            }
        }

        private Inspector inspector = null;

        internal NodeSupplier(SystemType systemType, Node node)
        {
            // None is rejected, so each instance stands for a real system type.
            if (systemType == SystemType.None)
            {
                throw new ArgumentException("Тип инженерной системы не задан.", "systemType");
            }

            if (node == null) throw new ArgumentNullException("node");

            SystemType = systemType;
            this.node = node;
        }

        internal bool IsModified { get; private set; }

        internal bool IsEmpty
        {
            // The inspector is not considered, because the public setters do not allow one without
            // a supplier.
            get { return supplier == null && contractNumber.Length == 0 && !contractDate.HasValue; }
        }

        private void SetModified(string propertyName)
        {
            IsModified = true;

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        internal void SetUnmodified()
        {
            IsModified = false;
        }

        /// <summary>
        /// Writes the fields directly, with no validation, no IsModified change and no
        /// PropertyChanged.
        /// </summary>
        internal void SetPropertiesInternal(
            Supplier supplier, string contractNumber, DateTime? contractDate, Inspector inspector)
        {
            this.supplier = supplier;
            this.contractNumber = contractNumber;
            this.contractDate = contractDate;
            this.inspector = inspector;
        }
    }
}
