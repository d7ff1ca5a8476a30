using System;
using System.Net;
using Rallatro.Utils;
using Models = Rallatro.Models;

namespace Rallatro.Poll
{
    /// <summary>
    /// Параметры подключения сервиса.
    /// </summary>
    public class PollServiceOnlineParameters
    {
        /// <summary>
        /// ConnectedDate is read from this model on every access. Only the address is converted at
        /// construction.
        /// </summary>
        private readonly Models.PollServiceOnlineParameters _model;

        /// <summary>
        /// IP-адрес подключения сервиса.
        /// </summary>
        public IPAddress IpAddress { get; internal set; }

        /// <summary>
        /// Дата подключения сервиса.
        /// </summary>
        public DateTime ConnectedDate
        {
            get { return _model.ConnectedDate; }
        }

        /// <summary>
        /// Создаёт экземпляр класса.
        /// </summary>
        /// <param name="model">Свойства сервиса опроса.</param>
        internal PollServiceOnlineParameters(Models.PollServiceOnlineParameters model)
        {
            if (model == null)
                throw new ArgumentNullException("model");

            _model = model;

            // The address is parsed once, here. Null text throws ArgumentNullException and
            // malformed text throws FormatException, so no instance holds an unparsed address.
            IpAddress = IPAddress.Parse(_model.IpAddress);
        }
    }
}
