using System;
using System.Threading.Tasks;
using Rallatro.Interop;

namespace Rallatro
{
    /// <summary>
    /// Клиент сервиса опроса: сообщения сервису Rallatro.Server о подключении устройств.
    /// </summary>
    public interface IPollServiceClient
    {
        /// <summary>
        /// Сообщает серверу о подключении или отключении устройства (GPRS-модема).
        /// </summary>
        /// <param name="param">Параметры подключения устройства.</param>
        /// <returns>Ответ сервера с идентификатором подключения.</returns>
        Task<DeviceOnlineChangedResponseParameters> SetDeviceOnline(DeviceOnlineChangedRequestParameters param);

        /// <summary>
        /// Обновляет параметры подключенного устройства.
        /// </summary>
        /// <param name="gprsClientId">Идентификатор подключения устройства.</param>
        /// <param name="param">Параметры подключенного устройства.</param>
        /// <returns>Задача, представляющая выполняемую асинхронную операцию.</returns>
        Task UpdateDeviceOnline(Guid gprsClientId, DeviceOnlineRequestParameters param);
    }
}
