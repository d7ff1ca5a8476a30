/*
 * Holds a chosen unit for each data category and converts values in consumption records between
 * the system unit and that choice. The static constructor builds _systemUnits from every
 * DataParameterCategory except None, using each category descriptor's SystemUnit. Each instance
 * starts with a copy of that map. SetUnit then overrides entries after validating the category and
 * the unit. The two Convert methods walk a record's parameters, skip those whose category is still
 * on its system unit, and scale the rest by the chosen unit descriptor's Ratio: they multiply when
 * converting from system units and divide when converting to them. Enumeration yields one item for
 * each category in the map.
 */
using Rallatro.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rallatro.Common;
using Rallatro.Utils;

namespace Rallatro.Data
{
	/// <summary>
	/// Предоставляет класс-контейнер данных об единицах измерений для разных величин.
	/// </summary>
	public class UnitsOfMeasurement : IEnumerable<UnitsOfMeasurementItem>
	{
		/// <summary>
		/// This map is per instance, so SetUnit on one instance never changes another instance or
		/// the shared system defaults.
		/// </summary>
		private Dictionary<DataParameterCategory, Unit> _list = new Dictionary<DataParameterCategory, Unit>();

		/// <summary>
		/// Built once in the static constructor and only read afterwards. Instances copy its
		/// entries rather than keep a reference to it.
		/// </summary>
		private static Dictionary<DataParameterCategory, Unit> _systemUnits;

		#region Constructors ..........................................................................................

		/// <summary>
		/// Creates an instance of the UnitsOfMeasurement class.
		/// </summary>
		public UnitsOfMeasurement()
		{
			// Every non-None category starts on its system unit, so until SetUnit is called both
			// Convert methods leave each value unchanged.
			foreach( var item in _systemUnits )
			{
				_list.Add( item.Key, item.Value );
			}
		}

		#endregion


		#region Methods ...........................................................................................

		/// <summary>
		/// Переводит значения записи потребления из системных единиц измерения в заданные.
		/// </summary>
		public void ConvertConsumptionRecordFromSystemUnits( MeasurePointConsumptionRecord record )
		{
			foreach( KeyValuePair<DataParameter, ValueAndAttributes> item in record )
			{
				DataParameterDescriptor desc = DataParameterDescriptor.Get( item.Key );
				// With a chosen unit whose Ratio is 1000, a stored value of 2.5 becomes 2500 here.
				// ConvertConsumptionRecordToSystemUnits turns 2500 back into 2.5.
				if( NeedConvert( desc.CategoryDescriptor ) )
				{
					item.Value.Value = ConvertValueFromToSystemUnit( item.Value.Value, desc.Category, true ).Value;
				}
			}
		}

		/// <summary>
		/// Переводит значения записи потребления из заданных единиц измерения в системные.
		/// </summary>
		public void ConvertConsumptionRecordToSystemUnits( MeasurePointConsumptionRecord record )
		{
			foreach( KeyValuePair<DataParameter, ValueAndAttributes> item in record )
			{
				DataParameterDescriptor desc = DataParameterDescriptor.Get( item.Key );
				if( NeedConvert( desc.CategoryDescriptor ) )
				{
					item.Value.Value = ConvertValueFromToSystemUnit( item.Value.Value, desc.Category, false ).Value;
				}
			}
		}

		private double? ConvertValueFromToSystemUnit( double? value, DataParameterCategory category, bool fromSystem )
		{
			// A null value, or a category with no entry in the map, is returned unchanged.
			if( value.HasValue && _list.TryGetValue( category, out Unit unit ) )
			{
				double ratio = UnitDescriptor.Get( unit ).Ratio;
				if( fromSystem )
				{
					return value.Value * ratio;
				}
				return value / ratio;
			}
			return value;
		}

		private bool NeedConvert( DataParameterCategoryDescriptor categoryDesc )
		{
			Unit systemUnit = categoryDesc.SystemUnit;
			// True only when the category has an entry and that entry differs from the system
			// unit. A category left on its system unit is skipped before any Ratio lookup.
			return _list.ContainsKey( categoryDesc.Category ) && _list[categoryDesc.Category] != systemUnit;
		}

		private static Dictionary<DataParameterCategory, Unit> CreateSystemUnitsList()
		{
			Dictionary<DataParameterCategory, Unit> defs = new Dictionary<DataParameterCategory, Unit>();

			// None is left out, which matches SetUnit and GetUnit rejecting it.
			foreach( DataParameterCategory quantity in EnumUtils.GetValues<DataParameterCategory>().Where( x => x != DataParameterCategory.None ) )
			{
				var desc = DataParameterCategoryDescriptor.Get( quantity );
				defs.Add( quantity, desc.SystemUnit );
			}
			return defs;
		}

		/// <summary>
		/// Установка единицы измерения для заданной величины.
		/// </summary>
		public void SetUnit( DataParameterCategory category, Unit unit )
		{
			if( category == DataParameterCategory.None )
			{
				throw new ArgumentException( "Величина должна быть задана.", nameof( category ) );
			}
			if( unit == Unit.None )
			{
				throw new ArgumentException( "Единица измерения должна быть задана.", nameof( unit ) );
			}

			// The None checks above give specific messages. This call then rejects numeric values
			// that are not defined members of the enum, and EnsureValidUnit throws
			// InvalidOperationException if the unit is not in the category's ValidUnits.
			EnsureValidCategory( category );
			EnsureValidUnit( category, unit );

			_list[category] = unit;
		}

		public Unit GetUnit( DataParameterCategory category )
		{
			if( category == DataParameterCategory.None )
			{
				throw new ArgumentException( "Величина должна быть задана.", nameof( category ) );
			}
			EnsureValidCategory( category );

			if( _list.ContainsKey( category ) )
			{
				return _list[category];
			}
			return GetSystemUnit( category );
		}


		/// <summary>
		/// Возвращает величины параметров данных указанного вида ресурса.
		/// </summary>
		/// <param name="resourceKind">Вид ресурса.</param>
		/// <param name="includeEav">Учитывать ли параметры, хранимые в EAV.</param>
		public static DataParameterCategory[] GetQuantitiesForResource( ResourceKind resourceKind, bool includeEav )
		{
			// HasFlag requires a parameter's ResourceKinds to contain every bit of resourceKind.
			// With includeEav false, parameters whose IsEav is true are dropped. Distinct
			// collapses parameters that share a category.
			return DataParameterDescriptor.Params
				.Where( x => x.ResourceKinds.HasFlag( resourceKind ) && ( includeEav || !x.IsEav ) && x.Category != DataParameterCategory.None )
				.Select( x => x.Category ).Distinct().ToArray();
		}

		/// <summary>
		/// Возвращает системную единицу измерения для заданной величины.
		/// </summary>
		public static Unit GetSystemUnit( DataParameterCategory category )
		{
			return DataParameterCategoryDescriptor.Get( category ).SystemUnit;
		}

		/// <summary>
		/// Gets array of valid units for specified <see cref="DataParameterCategory"/>.
		/// </summary>
		public static Unit[] GetValidUnitsForCategory( DataParameterCategory category )
		{
			if( category == DataParameterCategory.None )
			{
				throw new ArgumentException( "Величина должна быть задана.", nameof( category ) );
			}
			return DataParameterCategoryDescriptor.Get( category ).ValidUnits;
		}

		/// <summary>
		/// Gets array of valid units for specified <see cref="DataParameter"/>.
		/// </summary>
		public static Unit[] GetValidUnitsForDataParameter( DataParameter dataParameter )
		{
			return DataParameterDescriptor.Get( dataParameter ).ValidUnits;
		}

		public static void EnsureValidCategory( DataParameterCategory category )
		{
			// A cast value such as 999 passes the None check but is caught here.
			if( !Enum.IsDefined( typeof( DataParameterCategory ), category ) )
			{
				throw new ArgumentOutOfRangeException( nameof( category ), (int) category, "Величина задана неверно." );
			}
		}

		public static void EnsureValidUnit( DataParameterCategory category, Unit unit )
		{
			if( !GetValidUnitsForCategory( category ).Any( u => u == unit ) )
			{
				throw new InvalidOperationException( $"Единица измерения {unit} не может быть использована для величины {category}." );
			}
		}

		#endregion

		static UnitsOfMeasurement()
		{
			_systemUnits = CreateSystemUnitsList();
		}

		public IEnumerator<UnitsOfMeasurementItem> GetEnumerator()
		{
			foreach( var item in _list )
			{
				// Each item is a new object built from the current entry, so a later SetUnit does
				// not change items already yielded. Order follows the dictionary's enumeration.
				yield return new UnitsOfMeasurementItem( item.Key, item.Value );
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class UnitsOfMeasurementItem
	{
		public DataParameterCategory Category
		{
			get;
			private set;
		}

		public Unit Unit
		{
			get;
			private set;
		}

		internal UnitsOfMeasurementItem( DataParameterCategory quantity, Unit unit )
		{
			Category = quantity;
			Unit = unit;
		}
	}
}
