using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rallatro.Data;

namespace Rallatro.Core
{
	/// <summary>
	/// Представляет информацию о датчиках точки учета.
	/// </summary>
	public class MeasurePointSensorsInformation
	{
		private MeasurePoint measurePoint;
		private Sensor[] returnChannel;

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="MeasurePointSensorsInformation"/>.
		/// </summary>
		/// <param name="measurePoint">Точка учета.</param>
		/// <exception cref="ArgumentNullException"><paramref name="measurePoint"/> - это <see langword="null"/>.</exception>
		internal MeasurePointSensorsInformation(MeasurePoint measurePoint)
		{
			this.measurePoint = measurePoint ?? throw new ArgumentNullException("measurePoint");

			// Electricity points carry a fourth supply sensor, U, after T_in, P_in and V_in.
			if (measurePoint.SystemType == SystemType.Electricity) {
				SupplyChannel = new[] {
					new Sensor(DataParameter.T_in),
					new Sensor(DataParameter.P_in),
					new Sensor(DataParameter.V_in),
					new Sensor(DataParameter.U)
				};
			}
			else {
				SupplyChannel = new[] {
					new Sensor(DataParameter.T_in),
					new Sensor(DataParameter.P_in),
					new Sensor(DataParameter.V_in)
				};
			}

			// The return channel is assigned only for two-channel points; otherwise the
			// ReturnChannel getter throws.
			if (measurePoint.IsTwoChannels) {
				ReturnChannel = new[] {
					new Sensor(DataParameter.T_out),
					new Sensor(DataParameter.P_out),
					new Sensor(DataParameter.V_out)
				};
			}
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="MeasurePointSensorsInformation"/>.
		/// </summary>
		/// <param name="measurePoint">Точка учета.</param>
		/// <param name="sensors">Коллекция датчиков.</param>
		/// <exception cref="ArgumentNullException"><paramref name="measurePoint"/> - это <see langword="null"/>.</exception>
		internal MeasurePointSensorsInformation(MeasurePoint measurePoint, Sensor[] sensors)
		{
			this.measurePoint = measurePoint ?? throw new ArgumentNullException("measurePoint");

			// A null sensors array makes the LINQ lookup throw ArgumentNullException. Sensors for
			// parameters not listed here are ignored.
			if (measurePoint.SystemType == SystemType.Electricity) {
				SupplyChannel = new[] {
					GetSensor(sensors, DataParameter.T_in),
					GetSensor(sensors, DataParameter.P_in),
					GetSensor(sensors, DataParameter.V_in),
					GetSensor(sensors, DataParameter.U)
				};
			}
			else {
				SupplyChannel = new[] {
					GetSensor(sensors, DataParameter.T_in),
					GetSensor(sensors, DataParameter.P_in),
					GetSensor(sensors, DataParameter.V_in)
				};
			}

			if (measurePoint.IsTwoChannels) {
				ReturnChannel = new[] {
					GetSensor(sensors, DataParameter.T_out),
					GetSensor(sensors, DataParameter.P_out),
					GetSensor(sensors, DataParameter.V_out)
				};
			}
		}

		private static Sensor GetSensor(IEnumerable<Sensor> sensors, DataParameter sensorParameter)
		{
			// The first sensor with a matching parameter wins. A missing parameter gets a fresh
			// default Sensor.
			return sensors.FirstOrDefault(x => x.Parameter == sensorParameter) ?? new Sensor(sensorParameter);
		}

		/// <summary>
		/// Возвращает или задает информацию о датчиках подающей магистрали.
		/// </summary>
		/// <value>Коллекция <see cref="Rallatro.Core.Sensor"/> объектов, представляющие информацию о датчиках подающей магистрали.</value>
		public Sensor[] SupplyChannel { get; private set; }

		internal bool IsModified {
			get {
				// && binds tighter than ||, so the return channel is consulted only for
				// two-channel points, where its getter does not throw.
				if (SupplyChannel.Any(x => x.IsModified) ||
					(measurePoint.IsTwoChannels) && ReturnChannel.Any(x => x.IsModified)) {
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Возвращает или задает информацию о датчиках обратной магистрали.
		/// </summary>
		/// <value>Коллекция <see cref="Rallatro.Core.Sensor"/> объектов, представляющие информацию о датчиках обратной магистрали.</value>
		public Sensor[] ReturnChannel {
			get {
				if (!measurePoint.IsTwoChannels) {
					throw new InvalidOperationException("У точки учета отсутствует обратная магистраль.");
				}

				// returnChannel is null here only if IsTwoChannels was false at construction.
				// Default sensors are then created on first access.
				if (returnChannel == null) {
					returnChannel = new[] {
						new Sensor(DataParameter.T_out),
						new Sensor(DataParameter.P_out),
						new Sensor(DataParameter.V_out)
					};
				}

				return returnChannel;
			}
			private set {
				returnChannel = value;
			}
		}

		/// <summary>
		/// Возвращает массив всех датчиков.
		/// </summary>
		/// <returns>Массив всех датчиков точки учета.</returns>
		public Sensor[] GetAllSensors()
		{
			// Supply sensors come first, followed by return sensors for two-channel points.
			var sensors = new List<Sensor>(SupplyChannel);
			if (measurePoint.IsTwoChannels) {
				sensors.AddRange(ReturnChannel);
			}
			return sensors.ToArray();
		}
	}
}
