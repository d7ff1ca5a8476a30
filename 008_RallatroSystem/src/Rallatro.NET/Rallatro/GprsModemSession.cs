using Rallatro.Models;
using Rallatro.Poll;
using System;
using System.Net;

namespace Rallatro.Core
{
    /// <summary>
    /// Информация о сеансе опроса приборов учета GPRS
    /// </summary>
    public sealed class GprsModemSession
    {

        /// <summary>
        /// Every public property reads through to this model, so values are never copied at
        /// construction.
        /// </summary>
        private readonly Models.GprsModemSession model;
        /// <summary>
        /// This caches the parsed address after its first successful read.
        /// </summary>
        private IPAddress remoteAddr;

        /// <summary>
        /// Возвращает идентификатор сеанса
        /// </summary>
        public int Id { get { return model.Id; } }

        /// <summary>
        /// This is kept internal so that code in the assembly can link the session to its
        /// controller.
        /// </summary>
        internal int ControllerId { get { return model.ControllerId; } }

        /// <summary>
        /// Возвращает дату и время начала сеанса
        /// </summary>
        public DateTime StartDateTime { get { return model.StartDateTime; } }

        /// <summary>
        /// Возвращает дату и время окончания сеанса
        /// </summary>
        public DateTime? EndDateTime { get { return model.EndDateTime; } }

        /// <summary>
        /// Возвращает внутренние часы контроллера на момент окончания сеанса
        /// </summary>
        public DateTime? ControllerClock { get { return model.ControllerClock; } }

        /// <summary>
        /// Возвращает уровень сигнала GSM на момент окончания сеанса
        /// </summary>
        public byte? SignalLevel { get { return model.SignalLevel; } }


        /// <summary>
        /// Возвращает версию аппаратной части контроллера на момент окончания сеанса
        /// </summary>
        public string HardwareVersion { get { return model.HardwareVersion; } }


        /// <summary>
        /// Возвращает версию программного обеспечения контроллера на момент окончания сеанса
        /// </summary>
        public string FirmwareVersion { get { return model.FirmwareVersion; } }

        /// <summary>
        /// Возвращает IP-адрес контроллера, с которым был установлен сеанс связи
        /// </summary>
        public IPAddress RemoteIpAddress
        {
            get
            {
                // The address is parsed only on first access. If the stored text is null or not a
                // valid address, IPAddress.Parse throws, and it throws again on every read because
                // nothing is cached.
                if (remoteAddr == null)
                {
                    remoteAddr = IPAddress.Parse(model.RemoteIPAddress);
                }

                return remoteAddr;
            }
        }

        /// <summary>
        /// Возвращает порт контроллера, с которым был установлен сеанс связи
        /// </summary>
        public ushort RemotePort { get { return model.RemotePort; } }

        /// <summary>
        /// Возвращает баланс SIM-карты
        /// </summary>
        public float? Balance { get { return model.Balance; } }

        /// <summary>
        /// Возвращает количество байт, отправленных на контроллер в рамках сеанса
        /// </summary>
        public long BytesSent { get { return model.BytesSent; } }

        /// <summary>
        /// Возвращает количество байт, принятых от контроллера в рамках сеанса
        /// </summary>
        public long BytesReceived { get { return model.BytesReceived; } }

        /// <summary>
        /// Возвращает Iccid SIM-карты, с которой был осуществлен опрос
        /// </summary>
        public string Iccid { get { return model.Iccid; } }

        /// <summary>
        /// Возвращает номер слота, из которого был выполнен опрос
        /// </summary>
        public byte? ActiveSim { get { return model.ActiveSim; } }

        /// <summary>
        /// Возвращает вкл/выкл состояние PIN-кода на момент окончания сеанса
        /// </summary>
        public bool? SimPinEnabled { get { return model.SimPinEnabled; } }

        /// <summary>
        /// Возвращает причину окончания сеанса
        /// </summary>
        public GprsSessionEndReason EndReason { get { return model.EndReason; } }

        /// <summary>
        /// Создаёт экземпляр класса
        /// </summary>
        /// <param name="model">Информация о сеансе опроса приборов учета GPRS, полученная с сервера</param>
        internal GprsModemSession(Models.GprsModemSession model)
        {
            // A session always wraps a model.
            this.model = model ?? throw new ArgumentNullException(nameof(model));
        }
    }
}
