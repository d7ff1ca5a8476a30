/*
 * Groups a room's contract consumption: one Day record, twelve monthly records, and a Type that is
 * kept in the room model itself.
 */
using Rallatro.Models;

namespace Rallatro.Communal
{
	public class RoomContractConsumption
	{
		private Models.Room model;

		public RoomContractConsumptionRecord Day { get; private set; }

		public RoomMonthContractConsumptionCollection Month { get; private set; }

		public RoomContractConsumptionType Type
		{
			get
			{
				return model.ContractConsumptionType;
			}
			set
			{
				model.ContractConsumptionType = value;
			}
		}

		internal RoomContractConsumption(Models.Room room)
		{
			model = room;
			// The defaults go through the setters, so Day and every month record report IsModified
			// as true from construction on.
			Day = new RoomContractConsumptionRecord();
			Day.Heat = 0;
			Day.HotWater = 0;
			Day.ColdWater = 0;
			Day.Electricity = 0;
			var arr = new RoomContractConsumptionRecord[12];
			for (int i = 0; i < 12; i++)
			{
				arr[i] = new RoomContractConsumptionRecord();
				arr[i].MonthNumber = (byte)(i + 1);
			}
			Month = new RoomMonthContractConsumptionCollection(arr);
		}
	}
}
