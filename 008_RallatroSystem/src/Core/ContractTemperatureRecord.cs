using System;
using System.ComponentModel;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет запись с контрольными параметрами графика температуры сетевой воды.
    /// </summary>
    public sealed class ContractTemperatureRecord
	{
        /// <summary>
        /// The properties read and write this model directly, and each setter also marks the record
        /// modified.
        /// </summary>
        internal Models.ContractTemperatureRecord Model { get; private set; }

		/// <summary>
		/// Температура наружного воздуха
		/// </summary>
		[DisplayName("Температура наружного воздуха")]
		public short T_outdoor
        {
            get { return Model.T_outdoor; }
            set { Model.T_outdoor = value; IsModified = true; }
        }

		/// <summary>
		/// Расчетная (нормативная) температура воды
		/// в подающей магистрали
		/// </summary>
		[DisplayName("Расчетная (нормативная) температура воды в подающей магистрали")]
        public float T_in
        {
            get { return Model.T_in; }
            set { Model.T_in = value; IsModified = true; }
        }

		/// <summary>
		/// Расчетная (нормативная) температура воды
		/// в обратной магистрали
		/// </summary>
		[DisplayName("Расчетная (нормативная) температура воды в обратной магистрали")]
        public float T_out
        {
            get { return Model.T_out; }
            set { Model.T_out = value; IsModified = true; }
        }

        #region Modified Status

        internal bool IsModified { get; private set; }

        internal void SetUnmodified()
		{
			IsModified = false;
		}

        #endregion
        internal ContractTemperatureRecord(Models.ContractTemperatureRecord record)
        {
            // Wraps an existing model. The record starts unmodified.
            Model = record ?? throw new ArgumentNullException(nameof(record));
        }

        /// <summary>
        /// Создает новую запись в графике температурной нагрузки.
        /// </summary>
        public ContractTemperatureRecord()
        {
            Model = new Models.ContractTemperatureRecord();
            // A new record starts unmodified, and only a later property assignment sets
            // IsModified.
            SetUnmodified();
        }
    }
}
