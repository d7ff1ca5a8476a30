/*
 * Indexes the given parameter descriptors by Id and by Name, and builds fixed read-only subsets
 * for power quality, gas, water and electricity once, in the constructor. Lookups by id or name go
 * through the two dictionaries. System and resource queries filter the full list again on each
 * call by bit flags. Every subset is taken from Parameters, so it must be set before the first
 * Select.
 */
using System.Collections.Generic;
using System.Linq;
using Rallatro.Core;

namespace Rallatro.Data {
	/// <summary>
	/// Хранитель описателей параметров: поиск по ID и имени, выборки по системе, ресурсу и виду записей.
	/// </summary>
	public class DataParameterDescriptorsStore : IDataParameterDescriptorsStore {
		private readonly Dictionary<int, DataParameterDescriptor> byId;
		private readonly Dictionary<string, DataParameterDescriptor> byName;

		/// <summary>
		/// Создаёт хранитель по списку описателей.
		/// </summary>
		/// <param name="parameters">Описатели параметров.</param>
		public DataParameterDescriptorsStore(IReadOnlyCollection<DataParameterDescriptor> parameters) {
			// Must stay first: Select reads Parameters, so moving this below the subset lines
			// would filter a null collection.
			Parameters = parameters;
			// ToDictionary throws if two descriptors share an Id, or on the next line a Name, so
			// the input must have unique ids and names.
			byId = parameters.ToDictionary(x => x.Id);
			byName = parameters.ToDictionary(x => x.Name);

			// Needs both an electric-currents value and one of five categories; a Voltage
			// parameter whose ElectricCurrentsValue is None is left out.
			PowerQualityParameters = Select(x => x.ElectricCurrentsValue != ElectricCurrentsRecordValues.None &&
				(x.Category == DataParameterCategory.Voltage || x.Category == DataParameterCategory.ElectricCurrent ||
				 x.Category == DataParameterCategory.Frequency || x.Category == DataParameterCategory.PhaseAngle ||
				 x.Category == DataParameterCategory.PowerFactor));
			GasParams = Select(x => x.GasValue != GasRecordValues.None);
			// Each totals subset is its resource subset narrowed to additive parameters, so it is
			// always contained in the matching Params list.
			GasTotalsParams = Select(x => x.GasValue != GasRecordValues.None && x.IsAdditive);
			// Currents subsets are chosen by the record types a descriptor belongs to, not by its
			// value field.
			GasCurrentsParams = Select(x => x.RecordTypes.Contains(DataRecordType.GasCurrentsRecord));
			WaterParams = Select(x => x.WaterValue != WaterRecordValues.None);
			WaterTotalsParams = Select(x => x.WaterValue != WaterRecordValues.None && x.IsAdditive);
			WaterCurrentsParams = Select(x => x.RecordTypes.Contains(DataRecordType.WaterCurrentsRecord));
			ElectricParams = Select(x => x.ElectricValue != ElectricRecordValues.None);
			ElectricTotalsParams = Select(x => x.ElectricValue != ElectricRecordValues.None && x.IsAdditive);
			ElectricPowerParams = Select(x => x.ElectricPowerValue != ElectricPowerRecordValues.None);
			ElectricCurrentsParams = Select(x => x.ElectricCurrentsValue != ElectricCurrentsRecordValues.None);
		}

		/// <summary>
		/// Matches are copied into a new list and wrapped read-only, so callers cannot change the
		/// stored subsets.
		/// </summary>
		private IReadOnlyCollection<DataParameterDescriptor> Select(System.Func<DataParameterDescriptor, bool> predicate) {
			return Parameters.Where(predicate).ToList().AsReadOnly();
		}

		/// <inheritdoc />
		public bool TryGet(int id, out DataParameterDescriptor descriptor) {
			return byId.TryGetValue(id, out descriptor);
		}

		/// <inheritdoc />
		public bool TryGet(string name, out DataParameterDescriptor descriptor) {
			return byName.TryGetValue(name, out descriptor);
		}

		/// <inheritdoc />
		public IReadOnlyCollection<DataParameterDescriptor> Parameters { get; }

		/// <inheritdoc />
		public IReadOnlyCollection<DataParameterDescriptor> GetSystemParameters(SystemType systemType) {
			// A descriptor matches if its SystemTypes shares any bit with the argument, so two
			// combined flags return parameters of either system, and zero returns an empty list.
			return Select(x => (x.SystemTypes & systemType) != 0);
		}

		/// <inheritdoc />
		public IReadOnlyCollection<DataParameterDescriptor> GetResourceParameters(ResourceKind resourceKind) {
			// Same any-bit test on ResourceKinds, with a new list built on each call.
			return Select(x => (x.ResourceKinds & resourceKind) != 0);
		}

		/// <inheritdoc />
		public IReadOnlyCollection<DataParameterDescriptor> PowerQualityParameters { get; }

		/// <inheritdoc />
		public IReadOnlyCollection<DataParameterDescriptor> GasParams { get; }

		/// <inheritdoc />
		public IReadOnlyCollection<DataParameterDescriptor> GasTotalsParams { get; }

		/// <inheritdoc />
		public IReadOnlyCollection<DataParameterDescriptor> GasCurrentsParams { get; }

		/// <inheritdoc />
		public IReadOnlyCollection<DataParameterDescriptor> WaterParams { get; }

		/// <inheritdoc />
		public IReadOnlyCollection<DataParameterDescriptor> WaterTotalsParams { get; }

		/// <inheritdoc />
		public IReadOnlyCollection<DataParameterDescriptor> WaterCurrentsParams { get; }

		/// <inheritdoc />
		public IReadOnlyCollection<DataParameterDescriptor> ElectricParams { get; }

		/// <inheritdoc />
		public IReadOnlyCollection<DataParameterDescriptor> ElectricTotalsParams { get; }

		/// <inheritdoc />
		public IReadOnlyCollection<DataParameterDescriptor> ElectricPowerParams { get; }

		/// <inheritdoc />
		public IReadOnlyCollection<DataParameterDescriptor> ElectricCurrentsParams { get; }
	}
}
