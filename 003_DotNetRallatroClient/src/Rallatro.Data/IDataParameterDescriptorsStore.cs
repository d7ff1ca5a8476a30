using System.Collections.Generic;
using Rallatro.Core;

namespace Rallatro.Data {
	/// <summary>
	/// Хранитель описателей параметров
	/// </summary>
	public interface IDataParameterDescriptorsStore {

		/// <summary>
		/// Попытка получения параметра по ID
		/// </summary>
		/// <param name="id">ID параметра</param>
		/// <param name="descriptor">Описатель параметра</param>
		bool TryGet(int id, out DataParameterDescriptor descriptor);

		/// <summary>
		/// Попытка получения параметра по имени
		/// </summary>
		/// <param name="name">Имя параметра</param>
		/// <param name="descriptor">Описатель параметра</param>
		bool TryGet(string name, out DataParameterDescriptor descriptor);

		/// <summary>
		/// Все параметры
		/// </summary>
		System.Collections.Generic.IReadOnlyCollection<DataParameterDescriptor> Parameters { get; }

		/// <summary>
		/// Системные параметры
		/// </summary>
		/// <param name="systemType">Тип системы</param>
		System.Collections.Generic.IReadOnlyCollection<DataParameterDescriptor> GetSystemParameters(SystemType systemType);

		/// <summary>
		/// Параметры ресурса
		/// </summary>
		/// <param name="resourceKind">Вид ресурса</param>
		System.Collections.Generic.IReadOnlyCollection<DataParameterDescriptor> GetResourceParameters(ResourceKind resourceKind);

		/// <summary>
		/// Параметры качества электроэнергии
		/// </summary>
		System.Collections.Generic.IReadOnlyCollection<DataParameterDescriptor> PowerQualityParameters { get; }

		/// <summary>
		/// Параметры ГВС
		/// </summary>
		System.Collections.Generic.IReadOnlyCollection<DataParameterDescriptor> GasParams { get; }

		/// <summary>
		/// Итоговые параметры ГВС
		/// </summary>
		System.Collections.Generic.IReadOnlyCollection<DataParameterDescriptor> GasTotalsParams { get; }

		/// <summary>
		/// ПКМ параметры ГВС
		/// </summary>
		System.Collections.Generic.IReadOnlyCollection<DataParameterDescriptor> GasCurrentsParams { get; }

		/// <summary>
		/// Параметры ХВС
		/// </summary>
		System.Collections.Generic.IReadOnlyCollection<DataParameterDescriptor> WaterParams { get; }

		/// <summary>
		/// Итоговые параметры ХВС
		/// </summary>
		System.Collections.Generic.IReadOnlyCollection<DataParameterDescriptor> WaterTotalsParams { get; }

		/// <summary>
		/// ПКМ параметры ХВС
		/// </summary>
		System.Collections.Generic.IReadOnlyCollection<DataParameterDescriptor> WaterCurrentsParams { get; }

		/// <summary>
		/// Параметры ЭЭ
		/// </summary>
		System.Collections.Generic.IReadOnlyCollection<DataParameterDescriptor> ElectricParams { get; }

		/// <summary>
		/// Итоговые параметры ЭЭ
		/// </summary>
		System.Collections.Generic.IReadOnlyCollection<DataParameterDescriptor> ElectricTotalsParams { get; }

		/// <summary>
		/// Архивные параметры мощности
		/// </summary>
		System.Collections.Generic.IReadOnlyCollection<DataParameterDescriptor> ElectricPowerParams { get; }

		/// <summary>
		/// ПКМ параметры ЭЭ
		/// </summary>
		System.Collections.Generic.IReadOnlyCollection<DataParameterDescriptor> ElectricCurrentsParams { get; }

	}

}
