using Rallatro.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rallatro.Core
{
	/// <summary>
	/// Представляет единицу измерения точки учета.
	/// </summary>
	public sealed class MeasurePointUnitOfMeasurement
	{
		private Unit _unit;

		/// <summary>
		/// Категория параметра единицы измерения.
		/// </summary>
		public DataParameterCategory DataParameterCategory { get; private set; }

		/// <summary>
		/// Единица измерения.
		/// </summary>
		public Unit Unit {
			get => _unit;
			set {
				// Validation happens before assignment, so an invalid unit leaves both the value
				// and IsModified unchanged. Assigning the same unit still marks the object
				// modified.
				UnitsOfMeasurement.EnsureValidUnit(DataParameterCategory, value);

				_unit = value;

				SetModified();
			}
		}

		/// <summary>
		/// Возвращает значение, указывающее, была ли единица измерения изменена указанной точки учета.
		/// </summary>
		/// <value>
		/// <c>true</c>, если единица измерения была изменена; в противном случае <c>false</c>.
		/// </value>
		public bool IsModified { get; private set; }

		internal MeasurePointUnitOfMeasurement(DataParameterCategory dataParameterCategory, Unit unit)
		{
			UnitsOfMeasurement.EnsureValidCategory(dataParameterCategory);
			UnitsOfMeasurement.EnsureValidUnit(dataParameterCategory, unit);

			// The category must be assigned before Unit, because the Unit setter validates against
			// DataParameterCategory.
			DataParameterCategory = dataParameterCategory;
			// Going through the setter sets IsModified, so a new instance starts modified until
			// SetUnmodified is called.
			Unit = unit;
		}

		private void SetModified()
		{
			IsModified = true;
		}

		internal void SetUnmodified()
		{
			IsModified = false;
		}

		/// <summary>
		/// Служит в качестве хэш-функции для определенного типа.
		/// </summary>
		/// <returns>Хэш-код для текущего объекта<see cref="Rallatro.Core.MeasurePointUnitOfMeasurement"/>.</returns>
		public override int GetHashCode()
		{
			// Consistent with Equals. Unit is mutable, so the hash changes when Unit changes; do
			// not mutate an instance while it serves as a dictionary key.
			return DataParameterCategory.GetHashCode() ^ Unit.GetHashCode();
		}

		/// <summary>
		/// Определяет, равен ли заданный объект текущему объекту.
		/// </summary>
		/// <param name="obj">Объект <see cref="System.Object"/> для сравнения с текущим объектом.</param>
		/// <returns>
		/// <c>true</c> если указанный объект равен текущему объекту; в противном случае, <c>false</c>.
		/// </returns>
		public override bool Equals(object obj)
		{
			var probe = obj as MeasurePointUnitOfMeasurement;

			if (probe == null)
				return false;

			return DataParameterCategory == probe.DataParameterCategory && Unit == probe.Unit;
		}
	}

	/// <summary>
	/// Предоставляет коллекцию единиц измерения точки учета и предоставляет доступ к ним.
	/// </summary>
	public sealed class MeasurePointUnitOfMeasurementCollection : IReadOnlyList<MeasurePointUnitOfMeasurement>
	{
		private IList<MeasurePointUnitOfMeasurement> _innerList;

		/// <summary>
		/// Возвращает значение, указывающее, было ли изменена хотя бы одна из единиц измерений конкретной точки учета.
		/// </summary>
		/// <value>
		/// <c>true</c>, если хотя бы одна из единиц измерений была изменена; в противном случае <c>false</c>.
		/// </value>
		public bool IsModified => _innerList != null && _innerList.Any(x => x.IsModified);

		internal MeasurePointUnitOfMeasurementCollection(ResourceKind resourceKind)
		{
			SetListByResourceKind(resourceKind);
		}

		internal void SetListByResourceKind(ResourceKind resourceKind)
		{
			var resources = UnitsOfMeasurement.GetQuantitiesForResource(resourceKind, false);
			// Replaces the whole list with system units for the resource kind, discarding any
			// earlier unit choices. Every new item starts modified because of its constructor.
			_innerList = resources.Select(x => new MeasurePointUnitOfMeasurement(x, UnitsOfMeasurement.GetSystemUnit(x))).ToList();
		}

		internal void SetUnmodified()
		{
			foreach (var item in _innerList) {
				item.SetUnmodified();
			}
		}

		/// <summary>
		/// Получает или задает единицу измерения по категории параметра.
		/// </summary>
		/// <value>Единица измерения.</value>
		/// <exception cref="System.Collections.Generic.KeyNotFoundException">Свойство <see langword="set" />, а <paramref name="category" /> не существует в коллекции.</exception>
		/// <exception cref="System.ArgumentNullException">Значение свойства было задано значением <see langword="null" /> при попытке записи.</exception>
		public Unit? this[DataParameterCategory category] {
			// Returns null for a category not in the list, whereas the setter throws
			// KeyNotFoundException for it.
			get => _innerList.FirstOrDefault(x => x.DataParameterCategory == category)?.Unit;
			set {
				if (value == null) {
					throw new ArgumentNullException(nameof(value));
				}

				var x = _innerList.FirstOrDefault(z => z.DataParameterCategory == category);
				if (x == null) {
					throw new KeyNotFoundException();
				}

				// The item's Unit setter validates the unit against the category and marks the
				// item modified.
				x.Unit = value.Value;
			}
		}

		/// <summary>
		/// Получает сведения о единице измерения по его позиционному индексу.
		/// </summary>
		/// <value>Единица измерения.</value>
		public MeasurePointUnitOfMeasurement this[int index] => _innerList[index];

		/// <summary>
		/// Возвращает количество элементов.
		/// </summary>
		/// <value>Количество элементов.</value>
		public int Count => _innerList.Count;

		/// <summary>
		/// Возвращает перечислитель, который осуществляет перебор элементов в коллекции.
		/// </summary>
		/// <returns>Объект, который может использоваться для чтения всех элементов коллекции.</returns>
		public IEnumerator<MeasurePointUnitOfMeasurement> GetEnumerator()
		{
			return _innerList.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _innerList.GetEnumerator();
		}
	}
}
