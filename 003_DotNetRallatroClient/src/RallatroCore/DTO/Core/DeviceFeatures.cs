using System;

namespace Rallatro.Core
{
    /// <summary>
    /// Возможности устройства
    /// </summary>
    [Flags]
    public enum DeviceFeature : int
    {
        /// <summary>
        /// Each member is one bit of a 32-bit int, so bit n has the value 1 &lt;&lt; n. For
        /// example, TimeCorrectionSupported is bit 16. AddressHexInput is written with one digit
        /// fewer but equals 0x00020000, which is bit 17.
        /// </summary>
        None = 0,
        /// <summary>
        /// В адаптере необходимо указывать множитель
        /// </summary>
        ValueMultiplierRequired = 0x01,
        /// <summary>
        /// Поддерживает управление модемом и GPRS сессией
        /// </summary>
        CanControlModem = 0x02,
        UseDeviceChannel = 0x4,
        /// <summary>
        /// The Reserved members keep their bit positions taken, so the members after them keep
        /// their values.
        /// </summary>
        Reserved_3 = 0x8,
        /// <summary>
        /// Автоопределение устройства
        /// </summary>
        DeviceDetectSupported = 0x10,
        /// <summary>
        /// Для считывания средств измерений необходимо указывать адаптер
        /// </summary>
        AdapterRequired = 0x20,
        UseDeviceCell = 0x40,
        /// <summary>
        /// Доступ к параметрам устройства по адресу
        /// </summary>
        UseDeviceAddress = 0x80,
        MultipleArchiveTotalsRecords = 0x100,
        /// <summary>
        /// для десериализации скорректированного архива и установки корректного времени из метки времени 
        /// </summary>
        NeedsAdvancedTotalsInterpolationAlgorithm = 0x200,
        PollHeatLeadInAsDevice = 0x400,
        AdvancedChannelBinding = 0x800,
        TotalsBinding = 0x1000,
        Reserved_13 = 0x2000,
        SpecifyAddressDataType = 0x4000,
        /// <summary>
        /// Номер канала вводится в hex
        /// </summary>
        ChannelNumberHexInput = 0x8000,
        /// <summary>
        /// Поддерживается коррекция времени
        /// </summary>
        TimeCorrectionSupported = 0x00010000,
        /// <summary>
        /// Адрес вводится в hex формате
        /// </summary>
        AddressHexInput = 0x0020000,
        ServerCalcConsumption = 0x00040000,
        PulseSupported = 0x00080000,
        Reserved_20 = 0x00100000,
        SpecifyCellUnit = 0x00200000,
        LoadControlSupported = 0x00400000,
        AdvancedCellBinding = 0x00800000,
        CellTransformationExpressionSupport = 0x01000000,
        Reserved_25 = 0x02000000,
        UseModbusBinding = 0x04000000,
        /// <summary>
        /// UseIntegrationBinding is bit 27, which leaves bits 28 to 31 free. Bit 31 would make the
        /// int value negative.
        /// </summary>
        UseIntegrationBinding = 0x08000000
    }
}
