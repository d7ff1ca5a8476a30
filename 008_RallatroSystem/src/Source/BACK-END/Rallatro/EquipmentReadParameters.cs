using Rallatro.Core.Hardware;
using Rallatro.Models;
using System;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет служебную информацию об устройстве.
    /// </summary>
    public sealed class EquipmentReadParameters
    {
        /// <summary>
        /// Every value is read from this object on each access. BatteryState maps BatteryLow as
        /// follows: null gives null, true gives Low, false gives Ok.
        /// </summary>
        private readonly Models.EquipmentReadParameters _model;

        internal EquipmentReadParameters(Models.EquipmentReadParameters model)
        {
            // A null model throws at once, so the properties below never have to check for it.
            _model = model ?? throw new ArgumentNullException(nameof(model));
        }

        /// <summary>
        /// Аппаратная версия
        /// </summary>
        public string HardwareVersion => _model.HardwareVersion;

        /// <summary>
        /// Версия встроенного ПО
        /// </summary>
        public string FirmwareVersion => _model.FirmwareVersion;

        /// <summary>
        /// Разница между временем контроллера и временем сервера
        /// </summary>
        public int? TimeDifference => _model.TimeDifference;

        /// <summary>
        /// Уровень заряда батареи
        /// </summary>
        public float? BatteryLevel => _model.BatteryLevel;

        /// <summary>
        /// Состояние электронагрузки
        /// </summary>
        public Poll.ElectricLoadControl? ElectricLoadState => _model.ElectricLoadState;

        /// <summary>
        /// Дата последней корректировки часов
        /// </summary>
        public DateTime? LastClockCorrectionDate => _model.LastClockCorrectionDate;

        /// <summary>
        /// Состояние батареи
        /// </summary>
        public BatteryState? BatteryState => _model.BatteryLow.HasValue ? ((bool)_model.BatteryLow ? Hardware.BatteryState.Low : Hardware.BatteryState.Ok) : null;
    }
}
