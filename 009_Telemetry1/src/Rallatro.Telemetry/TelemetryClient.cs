using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Rallatro.Telemetry.Channel;
using Rallatro.Telemetry.Data;

namespace Rallatro.Telemetry
{
    /// <summary>
    /// Клиент Телеметрии: отправляет сообщения об исключениях (отчёты об ошибках) через канал доставки.
    /// </summary>
    public class TelemetryClient
    {
        private readonly ITelemetryChannel channel;

        /// <summary>
        /// Создаёт клиент с новым контекстом.
        /// </summary>
        /// <param name="channel">Канал доставки.</param>
        public TelemetryClient(ITelemetryChannel channel)
            : this(channel, null)
        {
        }

        /// <summary>
        /// Создаёт клиент.
        /// </summary>
        /// <param name="channel">Канал доставки.</param>
        /// <param name="context">Контекст Телеметрии; если null, создаётся новый.</param>
        public TelemetryClient(ITelemetryChannel channel, TelemetryContext context)
        {
            this.channel = channel;
            Context = context ?? new TelemetryContext();
        }

        /// <summary>
        /// Контекст, отправляемый с каждым событием.
        /// </summary>
        public TelemetryContext Context { get; }

        /// <summary>
        /// Отправляет сообщение об исключении.
        /// </summary>
        /// <param name="exception">Исключение.</param>
        /// <param name="message">Сообщение.</param>
        /// <param name="properties">Свойства события.</param>
        public Task TrackException(Exception exception, string message, IDictionary<string, string> properties)
        {
            var item = new Dictionary<string, object>
            {
                ["name"] = "Exception",
                ["time"] = DateTime.UtcNow.ToString("o"),
                ["context"] = Context,
                ["message"] = message,
                ["exception"] = new Dictionary<string, string>
                {
                    ["type"] = exception?.GetType().FullName,
                    ["message"] = exception?.Message,
                    ["details"] = exception?.ToString(),
                },
                ["properties"] = properties,
            };
            return channel.Send(JsonConvert.SerializeObject(item));
        }

        /// <summary>
        /// Дожидается отправки всех событий.
        /// </summary>
        public void Flush()
        {
            channel.Flush();
        }
    }
}
