/*
 * Holds a fixed table of measurement units, built once at type initialization. Each unit has a
 * Ratio relative to the 1.0 entry in its group, an optional SiRatio and a title from
 * GetDescription. Get looks up a unit by its value, and ToString returns the enum name rather than
 * Title.
 */
using System.Collections.Generic;
using System.Linq;
using Rallatro.Utils;

namespace Rallatro.Data
{
	public class UnitDescriptor
	{
		public Unit Unit { get; }
		public double Ratio { get; }
		public decimal? SiRatio { get; }
		public string Title { get; }

		private static readonly Dictionary<Unit, UnitDescriptor> _descriptors;

		static UnitDescriptor()
		{
			const int OneKilo = 1000;
			const int OneMega = 1000 * OneKilo;
			const int OneGiga = 1000 * OneMega;
			// The 1000L literal forces long arithmetic, because 1000 * OneGiga in int would
			// overflow: 10^12 exceeds int.MaxValue.
			const long OneTera = 1000L * OneGiga;
			
			// Ratio counts how many of a unit make one of its group's 1.0 entry. Second is 3600
			// and Minute is 60 against Hour, so 90 minutes is 90 / 60 = 1.5 hours; in the calorie
			// and joule block, GigaCalorie is the 1.0 entry. A repeated unit would make
			// ToDictionary throw during type initialization.
			_descriptors = new[]
			{
				new UnitDescriptor(Unit.Ton),
				new UnitDescriptor(Unit.Kilogram, OneKilo),
				new UnitDescriptor(Unit.Kiloton, 1.0 / OneKilo),

				new UnitDescriptor(Unit.CubicMeter),
				new UnitDescriptor(Unit.Litre, OneKilo),

				new UnitDescriptor(Unit.KiloCalorie, OneMega, 4186.8m),
				new UnitDescriptor(Unit.MegaCalorie, OneKilo, 4186.8m * OneKilo),
				new UnitDescriptor(Unit.GigaCalorie, 1.0, 4186.8m * OneMega),
				new UnitDescriptor(Unit.Joule, 4.1868e+9, 1.0m),
				new UnitDescriptor(Unit.KiloJoule, 4.1868e+6, OneKilo),
				new UnitDescriptor(Unit.MegaJoule, 4.1868e+3, OneMega),
				new UnitDescriptor(Unit.GigaJoule, 4.1868, OneGiga),
				new UnitDescriptor(Unit.TeraJoule, 4.1868e-3, OneTera),
				new UnitDescriptor(Unit.KilowattHourHeat, 1163.0),
				new UnitDescriptor(Unit.MegawattHourHeat, 1.163),
				new UnitDescriptor(Unit.WattHourHeat, 1.163e+6),
				new UnitDescriptor(Unit.WattHeat, 1.1630003081950815e+6),
				new UnitDescriptor(Unit.KilowattHeat, 1163.0003081950817),

				new UnitDescriptor(Unit.TechnicalAt),
                new UnitDescriptor(Unit.KilogramSquareMeter, 1e+4),
                new UnitDescriptor(Unit.KiloPascal, 98.066499999999831),
                new UnitDescriptor(Unit.MegaPascal, 9.8066499999999826E-2),
                new UnitDescriptor(Unit.Bar, 0.98066499999999827),

				new UnitDescriptor(Unit.Kilowatt),
				new UnitDescriptor(Unit.Watt, OneKilo),
				new UnitDescriptor(Unit.WattHour, OneKilo),
				new UnitDescriptor(Unit.KilowattHour),
				new UnitDescriptor(Unit.MegawattHour, 1.0 / OneKilo),
				
				new UnitDescriptor(Unit.Kilovar),
				new UnitDescriptor(Unit.Var, OneKilo),
				new UnitDescriptor(Unit.KilovarHour),
				new UnitDescriptor(Unit.VarHour, OneKilo),

				new UnitDescriptor(Unit.Percent, 1E-4, 10000),
				new UnitDescriptor(Unit.Ppm, 1.0, 1.0m),
				new UnitDescriptor(Unit.Second, 3600),
				new UnitDescriptor(Unit.Minute, 60),
				new UnitDescriptor(Unit.Hour),
				new UnitDescriptor(Unit.Day, 1.0 / 24.0),

				new UnitDescriptor(Unit.CelsiusDegree),
				new UnitDescriptor(Unit.Kelvin),
				new UnitDescriptor(Unit.Pulse),
				new UnitDescriptor(Unit.KilogramPerCubicMeter),

				new UnitDescriptor(Unit.Meter),

				new UnitDescriptor(Unit.VA, OneKilo),
				new UnitDescriptor(Unit.KiloVoltAmper),
			}.ToDictionary(x => x.Unit);
		}

		/// <summary>
		/// The defaults give a ratio of 1.0 and no SiRatio; only the calorie, joule, Percent and
		/// Ppm entries set SiRatio.
		/// </summary>
		private UnitDescriptor(Unit unit, double ratio = 1.0, decimal? siRatio = null)
		{
			Unit = unit;
			Ratio = ratio;
			SiRatio = siRatio;
			Title = unit.GetDescription();
		}

		public static UnitDescriptor Get(Unit unit)
		{
			// A unit that is not in the table throws KeyNotFoundException.
			return _descriptors[unit];
		}

		public override string ToString()
		{
			return Unit.ToString();
		}
	}
}
