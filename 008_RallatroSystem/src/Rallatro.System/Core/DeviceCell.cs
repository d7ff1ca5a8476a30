using Rallatro.Data;

namespace Rallatro.Core
{
	/// <summary>
	/// Объект, инкапсулирующий информацию о ячейке устройства, связанной с точкой учета с определенным архивным параметром.
	/// </summary>
	public class DeviceCell
	{
		/// <summary>
		/// Ячейка устройства.
		/// </summary>
		public Cell Cell { get; private set; }

		/// <summary>
		/// Точка учета.
		/// </summary>
		public MeasurePoint MeasurePoint { get; private set; }

		/// <summary>
		/// Архивный параметр.
		/// </summary>
		public DataParameter DataParameter { get; private set; }

		/// <summary>
		/// Приращение для импульсов.
		/// </summary>
		public float PulseRatio { get; private set; }

		/// <summary>
		/// Единица измерения параметра данных.
		/// </summary>
		public Unit Unit { get; private set; }

		/// <summary>
		/// All values are fixed at construction, and the class gives no way to change them
		/// afterwards.
		/// </summary>
		internal DeviceCell(Cell cell, MeasurePoint measurePoint, DataParameter dataParameter, float pulseRatio, Unit unit)
		{
			this.Cell = cell;
			this.MeasurePoint = measurePoint;
			this.DataParameter = dataParameter;
			this.PulseRatio = pulseRatio;
			this.Unit = unit;
		}
	}
}
