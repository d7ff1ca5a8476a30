using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Rallatro.Telemetry.Channel
{
    /// <summary>
    /// Канал, отправляющий каждое событие сразу, запросом POST на адрес сервера Телеметрии.
    /// </summary>
    public class DirectChannel : ITelemetryChannel
    {
        private static readonly HttpClient httpClient = new HttpClient();

        private readonly List<Task> pending = new List<Task>();

        /// <summary>
        /// Создаёт канал.
        /// </summary>
        /// <param name="endPointAddress">Адрес сервера Телеметрии.</param>
        public DirectChannel(string endPointAddress)
        {
            EndPointAddress = endPointAddress;
        }

        /// <summary>
        /// Адрес сервера Телеметрии.
        /// </summary>
        public string EndPointAddress { get; }

        /// <inheritdoc />
        public Task Send(string json)
        {
            var task = Post(json);
            lock (pending)
                pending.Add(task);
            return task;
        }

        private async Task Post(string json)
        {
            using (var content = new StringContent(json, Encoding.UTF8, "application/json"))
            using (var response = await httpClient.PostAsync(EndPointAddress, content).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();
            }
        }

        /// <inheritdoc />
        public void Flush()
        {
            Task[] tasks;
            lock (pending)
            {
                tasks = pending.ToArray();
                pending.Clear();
            }
            try
            {
                Task.WaitAll(tasks);
            }
            catch (AggregateException)
            {
                // Ошибка отправки уже передана тому, кто ожидал Send.
            }
        }
    }
}
