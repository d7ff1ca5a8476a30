using System.Threading.Tasks;

namespace Rallatro.Telemetry.Channel
{
    /// <summary>
    /// Канал доставки событий Телеметрии на сервер.
    /// </summary>
    public interface ITelemetryChannel
    {
        /// <summary>
        /// Отправляет событие (в формате JSON).
        /// </summary>
        /// <param name="json">Событие в формате JSON.</param>
        Task Send(string json);

        /// <summary>
        /// Дожидается отправки всех начатых событий.
        /// </summary>
        void Flush();
    }
}
