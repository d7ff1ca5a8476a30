/*
 * Holds poll parameters for one Equipment: connections, response delay, protocol, adapter and
 * adapter address, with an IsModified flag. The protocol and adapter setters check a non-null
 * value against the driver of the owning equipment's model, so that driver must exist when such a
 * value is assigned. The adapter and its address are coupled: set the adapter first, then the
 * address. Clearing the adapter resets the address to 0.
 */
using Rallatro.Poll;
using System;

namespace Rallatro.Core
{
    /// <summary>
    /// Параметры опроса.
    /// </summary>
    public sealed class EquipmentPollSettings
    {
        /// <summary>
        /// Starts as an empty array rather than null.
        /// </summary>
        PollConnection[] connections = new PollConnection[0];
        short responseDelay;
        Protocol protocol;
        Adapter adapter;
        int adapterAddress;

        /// <summary>
        /// Доступы опроса.
        /// </summary>
        public PollConnection[] Connections
        {
            // Returns a copy, so callers cannot change the stored array. Assigning Connections
            // does not mark the settings modified.
            get => connections is null ? null : (PollConnection[])connections.Clone();
            internal set => connections = value;
        }

        /// <summary>
        /// Задержка ответа опрашиваемого устройства.
        /// </summary>
        public short ResponseDelay
        {
            get
            {
                return responseDelay;
            }
            set
            {
                if (value < 0)
                    throw new ArgumentException("Задержка ответа не может быть отрицательным числом.", nameof(value));

                responseDelay = value;
                // Any accepted assignment marks the settings modified, even if the value is
                // unchanged.
                SetModified();
            }
        }

        /// <summary>
        /// Протокол обмена данными.
        /// </summary>
        public Protocol Protocol
        {
            get
            {
                return protocol;
            }
            set
            {
                // Null clears the protocol without a driver lookup. A non-null protocol must be
                // found by Id in the model's driver.
                if (value != null && Equipment.Model.DataInterface.Driver.GetProtocolById(value.Id) == null)
                    throw new ArgumentException("Протокол не принадлежит текущей модели устройства.", nameof(value));

                protocol = value;
                SetModified();
            }
        }

        /// <summary>
        /// Адаптер.
        /// </summary>
        public Adapter Adapter
        {
            get
            {
                return adapter;
            }
            set
            {
                if (value != null && Equipment.Model.DataInterface.Driver.GetAdapterById(value.Id) == null)
                    throw new ArgumentException("Адаптер не принадлежит текущей модели устройства.", nameof(value));

                adapter = value;
                // Resetting the address keeps the rule that a nonzero address implies an adapter
                // is set.
                if (adapter == null)
                    adapterAddress = 0;
                SetModified();
            }
        }

        /// <summary>
        /// Адрес адаптера.
        /// </summary>
        public int AdapterAddress
        {
            get
            {
                return adapterAddress;
            }
            set
            {
                if (value < 0)
                    throw new ArgumentException("Адрес адаптера не может быть отрицательным числом.", nameof(value));

                // Zero is always accepted. For example, with an adapter whose IsAddressRequired is
                // false, setting 5 throws but setting 0 succeeds.
                if (value != 0)
                {
                    if (adapter == null)
                        throw new ArgumentException("Перед заданием адреса адаптера необходимо задать адаптер.");

                    if (!adapter.IsAddressRequired)
                        throw new ArgumentException("Данная модель адаптера не поддерживает задание адреса.");
                }

                adapterAddress = value;
                SetModified();
            }
        }

        public Equipment Equipment { get; private set; }

        public bool IsModified { get; private set; }

        internal EquipmentPollSettings(Equipment equipment)
        {
            Equipment = equipment;
        }

        private void SetModified()
        {
            IsModified = true;
        }

        internal void SetUnmodified()
        {
            IsModified = false;
        }
    }
}
