/*
 * Request payload that picks one measure point by a nullable Id or Number, while each Boolean Get
 * flag asks for one extra group of related data.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
	[RallatroSerializable]
	public class MeasurePointGetRequestParameters
	{
		public MeasurePointGetRequestParameters()
		{

		}

		/// <summary>
		/// Идентификатор точки учета
		/// </summary>
		public Int32? Id;

		/// <summary>
		/// Номер точки учета
		/// </summary>
		public Int32? Number = null;

		/// <summary>
		/// All Get flags start as false, so callers must set each section they need.
		/// </summary>
		public Boolean GetDiagParams;

		public Boolean GetAutoPollTask;

		public Boolean GetDevice;

		public Boolean GetDeviceConnections;

		public Boolean GetDeviceBinding;

		public Boolean GetHeatLoss;

		public Boolean GetSensor;

		public Boolean GetReports;
				
		public Boolean GetCounter;

		public Boolean GetControllers;

		public Boolean GetContractConsumption;

		public Boolean GetConsumptionLimit;
	}
}
