using Rallatro.Data;
using Rallatro.Poll;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет детальную информацию об интерфейсе передачи данных.
    /// </summary>
    public sealed class DataInterfaceProperties
    {
        /// <summary>
        /// Возвращает формат записи настроек порта в виде регулярного выражения.
        /// </summary>
        public string PortSettings { get; internal set; }

        /// <summary>
        /// Возвращает флаги поддерживаемых скоростей порта.
        /// </summary>
        public ComPortSpeed SupportedPortSpeeds { get; internal set; }

        /// <summary>
        /// Возвращает флаги поддерживаемых методов квитирования порта.
        /// </summary>
        public FlowControl SupportedFlowControls { get; internal set; }

        /// <summary>
        /// Возвращает пароль доступа к устройству по умолчанию.
        /// </summary>
        public string DefaultPassword { get; internal set; }

        /// <summary>
        /// Возвращает формат пароля доступа в виде регулярного выражения.
        /// </summary>
        public string PasswordRegEx { get; internal set; }

        /// <summary>
        /// Возвращает примечание к формату пароля доступа.
        /// </summary>
        public string PasswordComment { get; internal set; }

        /// <summary>
        /// Возвращает примечание к формату пароля второго уровня доступа.
        /// </summary>
        public string SecondLevelPasswordComment { get; internal set; }

        /// <summary>
        /// Возвращает размер сети в виде количества устройств.
        /// </summary>
        public int MaxNetworkSize { get; internal set; }

        /// <summary>
        /// Возвращает пример сетевого адреса устройства.
        /// </summary>
        public string DefaultNetworkAddress { get; internal set; }

        /// <summary>
        /// Возвращает сведения о признаке сетевого адреса устройства в виде битовой маски.
        /// </summary>
        public NetworkAddressUsage NetworkAddressUsage { get; internal set; }

        /// <summary>
        /// Возвращает примечание к формату сетевого адреса устройства.
        /// </summary>
        public string NetworkAddressComment { get; internal set; }

        /// <summary>
        /// Возвращает формат сетевого адреса устройства в виде регулярного выражения.
        /// </summary>
        public string NetworkAddressFormat { get; internal set; }

        /// <summary>
        /// Возвращает минимальное значение свободно назначаемого сетевого адреса устройства.
        /// </summary>
        public int NetworkAddressRangeMin { get; internal set; }

        /// <summary>
        /// Возвращает максимальное значение свободно назначаемого сетевого адреса устройства.
        /// </summary>
        public int NetworkAddressRangeMax { get; internal set; }

        /// <summary>
        /// Возвращает флаги дополнительных возможностей интерфейса передачи данных.
        /// </summary>
        public DataInterfaceFeatures Features { get; internal set; }

        /// <summary>
        /// Возвращает свойства драйвера, при условии, если драйвер указан.
        /// </summary>
        public DriverInterfaceProperties Driver { get; internal set; }

        /// <summary>
        /// Возвращает или задает типы контроля четности, поддерживаемые интерфейсом.
        /// </summary>
        public Parity SupportedParity { get; set; }

        /// <summary>
        /// Возвращает или задает поддерживаемое интерфейсом количество стоповых битов.
        /// </summary>
        public StopBits SupportedStopBits { get; set; }

        /// <summary>
        /// Возвращает или задает поддерживаемый интерфейсом размер байта данных в битах.
        /// </summary>
        public DataBits SupportedDataBits { get; set; }
    }
}
