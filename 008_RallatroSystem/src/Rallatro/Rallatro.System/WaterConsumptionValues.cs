/*
 * Typed views over a DataRecord. Each property reads or writes one DataParameter through
 * GetValueEx and SetValueEx, so the values live in the record. Changes made through a view show up
 * for anything else using the same record. WaterConsumptionValues exposes T_in, T_outdoor and
 * M_in; WaterTotalValues exposes only M_in.
 */
using Rallatro.Common;
using Rallatro.Utils;

namespace Rallatro.Data
{
	/// <summary>
	/// Представляет параметры водопотребления.
	/// </summary>
	public class WaterConsumptionValues
	{
		public ValueAndAttributes T_in
		{
			get
			{
				return _record.GetValueEx( DataParameter.T_in );
			}
			set
			{
				_record.SetValueEx( DataParameter.T_in, value );
			}
		}

		public ValueAndAttributes T_outdoor
		{
			get
			{
				return _record.GetValueEx( DataParameter.T_outdoor );
			}
			set
			{
				_record.SetValueEx( DataParameter.T_outdoor, value );
			}
		}

		public ValueAndAttributes M_in
		{
			get
			{
				return _record.GetValueEx( DataParameter.M_in );
			}
			set
			{
				_record.SetValueEx( DataParameter.M_in, value );
			}
		}

		private readonly DataRecord _record;

		internal WaterConsumptionValues( DataRecord record )
		{
			_record = record;
		}
	}

	public class WaterTotalValues
	{
		public ValueAndAttributes M_in
		{
			get
			{
				return _record.GetValueEx( DataParameter.M_in );
			}
			set
			{
				_record.SetValueEx( DataParameter.M_in, value );
			}
		}

		private readonly DataRecord _record;

		internal WaterTotalValues( DataRecord record )
		{
			_record = record;
		}
	}
}
