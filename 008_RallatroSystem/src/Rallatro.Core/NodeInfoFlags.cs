using System;

namespace Rallatro.Core
{
    /// <summary>
    /// Дополнительная информация об объекте учета, загружаемая с сервера.
    /// </summary>
    [Flags]
    public enum NodeInfoFlags
    {
        /// <summary>
        /// Нет дополнительной информации.
        /// </summary>
        None = 0,

        /// <summary>
        /// Системы снабжения.
        /// </summary>
        Systems = 0x00000001,

        /// <summary>
        /// Группы объектов учета.
        /// </summary>
        NodeGroups = 0x00000002,

        /// <summary>
        /// Настройки диагностики.
        /// </summary>
        DiagSettings = 0x00000004,

        /// <summary>
        /// Балансовые формулы.
        /// </summary>
        BalanceFormulae = 0x00000008,

        /// <summary>
        /// Отчеты.
        /// </summary>
        Reports = 0x00000010,

        /// <summary>
        /// Оборудование.
        /// </summary>
        Equipment = 0x00000020,

        /// <summary>
        /// Сигнализация.
        /// </summary>
        Signaling = 0x00000040,

        /// <summary>
        /// Дополнительные атрибуты.
        /// </summary>
        Attributes = 0x00000080,

        /// <summary>
        /// Договорная температура.
        /// </summary>
        ContractTemperature = 0x00000100,

        /// <summary>
        /// Пользовательские настройки диагностики.
        /// </summary>
        UserDiagSettings = 0x00000200,

        /// <summary>
        /// Подключения для опроса.
        /// </summary>
        PollConnections = 0x00000400,

        /// <summary>
        /// Потребитель.
        /// </summary>
        Customer = 0x00000800,

        /// <summary>
        /// Обслуживающая организация.
        /// </summary>
        ServiceCompany = 0x00001000,

        /// <summary>
        /// Ответственный за обслуживание.
        /// </summary>
        Serviceman = 0x00002000,

        /// <summary>
        /// Поставщики ресурсов.
        /// </summary>
        Suppliers = 0x00004000,

        /// <summary>
        /// Помещения.
        /// </summary>
        Rooms = 0x00008000,

        /// <summary>
        /// Источники питания систем.
        /// </summary>
        PowerSources = 0x00010000,

        /// <summary>
        /// Договорное потребление.
        /// </summary>
        ContractConsumption = 0x00020000,
    }
}
