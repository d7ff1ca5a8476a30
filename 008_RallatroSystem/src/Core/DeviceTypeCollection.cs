/*
 * Wraps a fixed DeviceType array, held by reference rather than copied, as an indexable,
 * enumerable collection with lookup by model.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Rallatro.Core {
	public class DeviceTypeCollection : IEnumerable<DeviceType> {
		private DeviceType[] array;

		public int Count {
			get { return this.array.Length; }
		}

		public DeviceType this[int index] {
			get { return this.array[index]; }
		}

		internal DeviceTypeCollection(DeviceType[] array) {
			if (array == null)
				throw new ArgumentNullException("array");

			this.array = array;
		}

		/// <summary>
		/// Returns the first entry whose Model equals model, scanning in array order, or null when
		/// none matches; zero or negative models are rejected before the scan.
		/// </summary>
		public DeviceType GetByModel(DeviceModel model) {
			if (model <= 0)
				throw new ArgumentException("Модель устройства задана неверно.", "model");

			foreach (DeviceType deviceType in this.array)
				if (deviceType.Model == model)
					return deviceType;

			return null;
		}

		#region IEnumerable<DeviceType> Members

		public IEnumerator<DeviceType> GetEnumerator() {
			return ((IEnumerable<DeviceType>)this.array).GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator() {
			return this.array.GetEnumerator();
		}

		#endregion
	}
}
