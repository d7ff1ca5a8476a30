/*
 * Holds one month of room contract consumption, with a nullable value per supply system, and an
 * extension method that picks the value by SystemType.
 */
#nullable enable

using System;
using Rallatro.Core;

namespace Rallatro.Models;

public class RoomContractConsumption
{
    /// <summary>
    /// Stores the month number as a byte; no range is enforced here.
    /// </summary>
    public byte MonthNumber { get; set; }

    public Single? HeatValue { get; set; }
    public Single? HotWaterValue { get; set; }
    public Single? ColdWaterValue { get; set; }
    public Single? ElectricityValue { get; set; }

}

public static class RoomContractConsumptionExtensions
{
    /// <summary>
    /// Supports only HotWater, Heat, ColdWater and Electricity; any other SystemType, such as None,
    /// throws ArgumentOutOfRangeException. A null result means the value for that system is not
    /// set.
    /// </summary>
    public static Single? GetValue(this RoomContractConsumption consumptionObject, SystemType systemType)
    {
        switch (systemType)
        {
            case SystemType.HotWater: return consumptionObject.HotWaterValue; 
            case SystemType.Heat: return consumptionObject.HeatValue;
            case SystemType.ColdWater: return consumptionObject.ColdWaterValue;
            case SystemType.Electricity: return consumptionObject.ElectricityValue;
            default: throw new ArgumentOutOfRangeException(nameof(systemType), systemType, "Не поддерживаемое значение инженерной системы.");
        }
    }
}
