using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rallatro.Common;
using Rallatro.Models;

namespace Rallatro.Data.PollState
{
	/// <summary>
	/// Набор дат за заданный промежуток времени.
	/// </summary>
	public class PollPeriod
	{
		/// <summary>
		/// Time marks are offsets from PollState.StartDate: in hours for hourly data, in days
		/// otherwise.
		/// </summary>
		public int StartTimeMark => _model.StartTimeMark;

		public int EndTimeMark => _model.EndTimeMark;

		public DataStatus DataStatus => _model.DataStatus;

		/// <summary>
		/// Both ends are inclusive, so marks 2 to 5 give length 4.
		/// </summary>
		public int Length => EndTimeMark - StartTimeMark + 1;

		public double Weight => _model.Weight;

		/// <summary>
		/// Every property reads through to the stored model.
		/// </summary>
		internal PollPeriod( DataStatusPeriod model )
		{
			_model = model;
		}

		private Models.DataStatusPeriod _model;

		/// <summary>
		/// Узнает, попадает ли заданная отметка времени в данный набор дат.
		/// </summary>
		/// <param name="timeMark">Отметка времени.</param>
		/// <returns><see langword="true"/>, если отметка попадает в набор дат, в противном случае - <see langword="false"/>.</returns>
		public bool IsTimeMarkInPeriod( int timeMark )
		{
			return StartTimeMark <= timeMark && timeMark <= EndTimeMark;
		}
	}

	/// <summary>
	/// Набор <see cref="PollPeriod"/>.
	/// </summary>
	public class PollPeriodsCollection : ICollection<PollPeriod>
	{
		private readonly List<PollPeriod> _list = new List<PollPeriod>();

		private PollState pollState;

		#region Constructors ...........................................................................................

		internal PollPeriodsCollection( PollState pollState )
		{
			this.pollState = pollState;
		}

		public PollPeriodsCollection( DataStatusPeriod[] periods, PollState pollState ) : this( pollState )
		{
			AddRange( periods );
		}
		#endregion

		/// <summary>
		/// Mark 25 means StartDate plus 25 hours for hourly data, or plus 25 days for any other
		/// type.
		/// </summary>
		private DateTime ToDate( int timeMark )
		{
			return pollState.DataType == DeviceDataType.Hour
				? pollState.StartDate.AddHours( timeMark )
				: pollState.StartDate.AddDays( timeMark );
		}

		private void AddRange( DataStatusPeriod[] periods )
		{
			foreach( var item in periods )
			{
				_list.Add( new PollPeriod( item ) );
			}
		}

		#region ICollection Members ...............................................................................

		public void Add( PollPeriod value )
		{
			// Both marks must be below PollIntervalLength, otherwise the period is rejected.
			if( value.StartTimeMark < pollState.PollIntervalLength && value.EndTimeMark < pollState.PollIntervalLength )
			{
				_list.Add( value );
			}
			else
			{
				throw new ArgumentNullException( "Невозможно добавить период, т.к. он выходит за границы интервала." );
			}
		}

		public int IndexOf( PollPeriod value )
		{
			return _list.IndexOf( value );
		}

		/// <summary>
		/// Узнает, попадает ли заданная отметка времени в один из наборов дат.
		/// </summary>
		/// <param name="timeMark">Отметка времени.</param>
		/// <returns>Набор дат, в котором попадается отметка времени, или <see langword="null"/> если не найдено.</returns>
		public PollPeriod GetPeriod( int timeMark )
		{
			// Marks outside 0..PollIntervalLength-1 return null. When several periods contain the
			// mark, the first one in the list wins.
			if( timeMark >= 0 && timeMark < pollState.PollIntervalLength )
			{
				foreach( PollPeriod period in _list )
				{
					if( period.IsTimeMarkInPeriod( timeMark ) )
					{
						return period;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Возвращает количество элементов со смежным статусом.
		/// </summary>
		/// <param name="timeMark">Начальная точка.</param>
		/// <param name="startDate">Найденная дата начала периода.</param>
		/// <param name="endDate">Найденная дата конца периода.</param>
		/// <returns>Кол-во элементов.</returns>
		public int GetPeriodLength( int timeMark, out DateTime? startDate, out DateTime? endDate )
		{
			if( timeMark >= 0 && timeMark < pollState.PollIntervalLength )
			{
				PollPeriod period = GetPeriod( timeMark );
				if( period == null ) // статус данных не найден в коллекции - это не реальный случай, для реального промежутка.
				{
					// Необходимо вычислить границы несуществующего промежутка.
					int start = 0;
					int end = pollState.PollIntervalLength - 1;
					startDate = pollState.StartDate;
					endDate = pollState.EndDate;
					// Двигаемся в глубь списка пока не найдем начальную границу.
					for( int i = ( _list.Count - 1 ); i >= 0; i-- )
					{
						// The backward and forward scans bound the gap correctly only when periods
						// are in ascending order. Example: length 24, periods 0–5 and 10–23, mark
						// 7 gives start 6, end 9 and a result of 4.
						if( this[i].EndTimeMark < timeMark )
						{
							start = this[i].EndTimeMark + 1;
							startDate = ToDate( start );
							break;
						}
					}
					// Двигаемся по списку пока не найдем конечную границу.
					for( int i = 0; i < _list.Count; i++ )
					{
						if( this[i].StartTimeMark > timeMark )
						{
							end = this[i].StartTimeMark - 1;
							endDate = ToDate( end );
							break;
						}
					}
					return ( end - start ) + 1;
				}
				else
				{
					// Neighbouring list entries with the same status are added together. Example:
					// Good 0–3, Good 4–9, Bad 10–11 and mark 5 give 10, with dates for marks 0 and
					// 9.
					int result = period.Length;

					int current = IndexOf( period );
					// Двигаемся по списку назад пока длина не изменится
					startDate = ToDate( period.StartTimeMark );
					endDate = ToDate( period.EndTimeMark );
					for( int i = current - 1; i >= 0; i-- )
					{
						if( this[i].DataStatus != period.DataStatus )
						{
							break;
						}
						result += this[i].Length;
						startDate = ToDate( this[i].StartTimeMark );
					}
					// Двигаемся по списку вперед пока длина не изменится
					for( int i = current + 1; i < _list.Count; i++ )
					{
						if( this[i].DataStatus != period.DataStatus )
						{
							break;
						}
						result += this[i].Length;
						endDate = ToDate( this[i].EndTimeMark );
					}
					return result;
				}
			}
			else
			{
				// Out-of-range marks give 0 and null dates. So does every mark when
				// PollIntervalLength is -1.
				startDate = null;
				endDate = null;
				return 0;
			}
		}

		/// <summary>
		/// Возвращает общее кол-во отметок времени с заданным статусом (DataType).
		/// </summary>
		/// <param name="dataStatus">Статус отметок времени.</param>
		/// <returns>Общее кол-во отметок времени.</returns>
		public int GetSummaryLength( DataStatus dataStatus )
		{
			// Returns 0 if no period has the given status.
			return _list.Where( x => x.DataStatus == dataStatus ).Select( x => x.Length ).Sum();
		}

		public PollPeriod this[int index] => _list[index];

		public void Clear()
		{
			_list.Clear();
		}

		public bool Contains( PollPeriod item )
		{
			return _list.Contains( item );
		}

		public void CopyTo( PollPeriod[] array, int arrayIndex )
		{
			_list.CopyTo( array, arrayIndex );
		}

		public int Count => _list.Count;

		public bool IsReadOnly => false;

		public bool Remove( PollPeriod item )
		{
			return _list.Remove( item );
		}
		#endregion

		#region IEnumerable Members ...............................................................................

		public IEnumerator<PollPeriod> GetEnumerator()
		{
			return _list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _list.GetEnumerator();
		}

		#endregion
	}

	/// <summary>
	/// Список данных для построения графиков опроса.
	/// </summary>
	public class PollState
	{
		public DateTime StartDate => _model.StartDate;
		public DateTime EndDate => _model.EndDate;

		public DeviceDataType DataType
		{
			get;
		}

		public int PollIntervalLength
		{
			get
			{
				// Counts whole days of the difference plus one, dropping partial days. A three-day
				// span gives 3 for daily data and 72 for hourly data. Any other DataType gives -1.
				if( DataType == DeviceDataType.Day )
				{
					return ( EndDate - StartDate ).Days + 1;
				}
				if( DataType == DeviceDataType.Hour )
				{
					return ( ( EndDate - StartDate ).Days + 1 ) * 24;
				}
				return -1;
			}
		}

		private Dictionary<long, PollStateInfo> _list = new Dictionary<long, PollStateInfo>();
		private EntityDataStatus _model;

		public PollState(DeviceDataType dataType, Models.EntityDataStatus model)
		{
			_model = model;
			this.DataType = dataType;
			// Формирование списка PollStateInfo
			foreach( var item in model.PollStateInfoList )
			{
				// Dictionary.Add throws on a duplicate key. Each PollStateInfo is given this
				// state.
				_list.Add( item.Key, new PollStateInfo( item.Value, this ) );
			}
		}

		public void Add( PollStateInfo value )
		{
			// Keyed by ObjectId, so adding the same id twice throws ArgumentException.
			_list.Add( value.ObjectId, value );
		}

		public void Clear()
		{
			_list.Clear();
		}

		public bool TryGetValue( long measurePointId, out PollStateInfo state )
		{
			return _list.TryGetValue( measurePointId, out state );
		}
	}
}
