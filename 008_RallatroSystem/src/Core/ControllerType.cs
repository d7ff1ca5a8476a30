using System;

using Rallatro.Data;
using Rallatro.Poll;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет тип коммуникационного контроллера.
    /// </summary>
    public class ControllerType
    {
        /// <summary>
		/// Возвращает модель коммуникационного контроллера
		/// </summary>
        public ControllerModel Model { get; private set; }

        /// <summary>
        /// Возвращает наименование модели коммуникационного контроллера.
        /// </summary>
        public string Title { get; private set; }

		/// <summary>
		/// Возвращает пароль устройства по умолчанию.
		/// </summary>
		public string DefaultPassword { get; private set; }

        /// <summary>
        /// Возвращает набор флагов коммуникационных интерфейсов, поддерживаемых контроллером.
        /// </summary>
        public CommunicationLink CommLinkMask { get; private set; }

        /// <summary>
        /// Возвращает формат серийного номера контроллера в виде регулярного выражения.
        /// </summary>
        public string SerialNumberFormat { get; private set; }

		/// <summary>
		/// Возвращает список возможных портов для подключения.
		/// </summary>
		public System.Collections.ObjectModel.ReadOnlyCollection<CommDevicePort> Ports { get { return ports; } }
		System.Collections.ObjectModel.ReadOnlyCollection<CommDevicePort> ports;

        /// <summary>
        /// Возвращает максимальное количество подключаемых сухих контактов
        /// </summary>
        public byte DryContactCount { get; private set; }

        /// <summary>
        /// Возвращает поддерживаемые типы дозвона.
        /// </summary>
        public GsmCallType SupportedCallTypes { get; private set; }

        /// <summary>
        /// Model, link mask, dry contact count and call types are stored without checks.
        /// </summary>
        internal ControllerType(ControllerModel model, string title, string defaultPassword, CommunicationLink commLinkMask,
            string serialNumberFormat, CommDevicePort[] ports, byte dryContactCount, GsmCallType supportedCallTypes)
		{
			// Title must be non-null and non-empty, and ports non-null. The default password and
			// serial number format must be non-null but may be empty.
			if (title == null) throw new ArgumentNullException("title");
			if (title.Length == 0) ThrowHelper.ThrowEmptyValueException("title");
            if (ports == null) throw new ArgumentNullException("ports");

            this.Model = model;
			this.Title = title;
			this.DefaultPassword = defaultPassword ?? throw new ArgumentNullException("defaultPassword");
			this.CommLinkMask = commLinkMask;
			this.SerialNumberFormat = serialNumberFormat ?? throw new ArgumentNullException("serialNumberFormat");
			// The array is wrapped, not copied, so Ports reflects any later change the creator
			// makes to its elements.
			this.ports = new System.Collections.ObjectModel.ReadOnlyCollection<CommDevicePort>(ports);
            this.DryContactCount = dryContactCount;
            this.SupportedCallTypes = supportedCallTypes;
        }

        /// <summary>
        /// Представляет объект в строковом представлении.
        /// </summary>
        public override string ToString()
        {
            // Returns Title, which the constructor guarantees is non-empty.
            return Title;
        }
    }
}
