using System;
using Rallatro.Serialization;
using Rallatro.Common;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class SystemParametersCalcAndStorage
    {
        /// <summary>
        /// Gets or sets the pressure display type.
        /// </summary>
        public PressureDisplayType PressureDisplayType;

        /// <summary>
        /// Gets or sets the default supply pressure.
        /// </summary>
        public byte DefaultSupplyPressure = 6; // атм.

        /// <summary>
        /// Gets or sets the default backflow pressure.
        /// </summary>
        public byte DefaultReturnPressure = 4; // атм.

        /// <summary>
        /// Gets or sets the default cold water temperature.
        /// </summary>
        public float DefaultColdWaterTemp = 5; // град. Цельсия

        /// <summary>
        /// Gets or sets the storage intervals for various types of information.
        /// </summary>
        public Int16 StorageTimeCurrentData = 365; // дней
        public byte StorageTimeMonthData = 120; // месяцев
        public byte StorageTimeDayData = 120; // дней 
        public byte StorageTimeHourData = 120; // дней
        public byte StorageTimeDeviceConfig = 120; // месяцев
        public byte StorageTimeDeviceEvent = 120; // месяцев
        public byte StorageTimePowerData = 120; // месяцев
    }
}
