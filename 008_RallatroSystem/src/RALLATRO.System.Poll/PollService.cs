/*
 * Holds a poll service's settings as an editable record on top of a server model. Each setter
 * refuses to change a deleted record and marks the property as modified. The IP address is kept as
 * a parsed IPAddress and is written back to the model as a string only when the record is saved.
 * Saving chooses between create and update, and deleting requires a record that already exists on
 * the server.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Rallatro.Common;
using Rallatro.Http.Api;
using Models = Rallatro.Models;
using Responses = Rallatro.Interop;

namespace Rallatro.Poll
{
    /// <summary>
    /// Сервис опроса.
    /// </summary>
    public class PollService : EditableRecord
    {
        private readonly Models.PollService model;
        /// <summary>
        /// Kept separate from model.IpAddress; the model's string is rewritten from this value only
        /// in SaveCore.
        /// </summary>
        private IPAddress ipAddress;

        /// <summary>
        /// Название сервиса.
        /// </summary>
        public string Title
        {
            get { return model.Title; }
            set
            {
                EnsureNotDeleted();
                model.Title = value;
                SetModified("Title");
            }
        }

        /// <summary>
        /// IP-адрес сервиса.
        /// </summary>
        public IPAddress IpAddress
        {
            get { return ipAddress; }
            set
            {
                EnsureNotDeleted();
                ipAddress = value;
                SetModified("IpAddress");
            }
        }

        /// <summary>
        /// Строка-токен подключения сервиса.
        /// </summary>
        public string Token
        {
            get { return model.Token; }
            set
            {
                EnsureNotDeleted();

                // Normalises an empty token to null, so SaveCore's "IpAddress or Token" check
                // treats "" as unset.
                if (value != null && value.Length == 0)
                    value = null;

                model.Token = value;
                SetModified("Token");
            }
        }

        /// <summary>
        /// Состояние регистрации отладки сервиса.
        /// </summary>
        public bool DebugEnabled
        {
            get { return model.DebugEnabled; }
            set
            {
                EnsureNotDeleted();
                // Marks the record modified only when the value actually changes; Title and Token
                // mark it on every assignment.
                if (model.DebugEnabled != value)
                {
                    model.DebugEnabled = value;
                    SetModified("DebugEnabled");
                }
            }
        }

        /// <summary>
        /// Признак того, что сервис запущен локально.
        /// </summary>
        public bool IsLocal
        {
            get { return IpAddress != null && IPAddress.IsLoopback(IpAddress); }
        }

        /// <summary>
        /// Параметры подключения сервиса.
        /// </summary>
        public PollServiceOnlineParameters OnlineParameters { get; private set; }

        /// <summary>
        /// Признак того, что сервис запущен.
        /// </summary>
        public bool IsOnline
        {
            // OnlineParameters is set only in the model constructor, so this reflects the state of
            // the model at load time.
            get { return OnlineParameters != null; }
        }

        /// <summary>
        /// Создаёт новый экземпляр класса.
        /// </summary>
        /// <param name="model">Свойства сервиса опроса.</param>
        /// <param name="server">Сервер учёта.</param>
        internal PollService(Models.PollService model, RallatroServer server)
            : base(model.Id, server)
        {
            if (model == null)
                throw new ArgumentNullException("model");

            this.model = model;

            // A null or empty address string leaves ipAddress null; any other string must parse,
            // or IPAddress.Parse throws.
            if (model.IpAddress != null && model.IpAddress.Length > 0)
                ipAddress = IPAddress.Parse(model.IpAddress);

            if (model.OnlineParameters != null)
                OnlineParameters = new PollServiceOnlineParameters(model.OnlineParameters);
        }

        /// <summary>
        /// Создаёт новый экземпляр класса.
        /// </summary>
        /// <param name="title">Название сервиса.</param>
        /// <param name="server">Сервер учёта.</param>
        internal PollService(string title, RallatroServer server)
            : base(server)
        {
            // A new record starts with only a title, and SetModified() marks it as needing a save.
            model = new Models.PollService()
            {
                Title = title,
            };
            SetModified();
        }

        /// <summary>
        /// Сохраняет настройки сервиса.
        /// </summary>
        protected override Task<Responses.BaseSaveResponseParameters> SaveCore(SaveOptions options)
        {
            // At least one of the two must be set before a save is sent.
            if (this.IpAddress == null && this.Token == null)
                throw new System.InvalidOperationException("Свойства IpAddress или Token должны быть заданы.");

            // The regex removes zeros that start a run of word characters: "010" becomes "10" and
            // "000" becomes "0", while a lone "0" stays.
            if (this.IpAddress != null)
            {
                //удаляем из адреса незначащие нули
                this.model.IpAddress = Regex.Replace(this.IpAddress.ToString(), @"\b0+\B", String.Empty);
            }
            else
                this.model.IpAddress = String.Empty;

            var serviceClient = new PollServicesClient(Client);
            // The constructor that takes a title leaves the record new, so its first save creates
            // it; later saves update it by Id.
            return IsNewRecord ? serviceClient.CreateAsync(model) : serviceClient.UpdateAsync(Id,model);
        }

        /// <summary>
        /// Удаляет сервис опроса.
        /// </summary>
        protected override Task DeleteCore(bool force)
        {
            // Both guards run before the request, so deleting a deleted or never-saved record
            // throws instead of calling the server.
            EnsureNotDeleted();
            EnsureCreated();

            var serviceClient = new PollServicesClient(Client);
            return serviceClient.DeleteAsync(Id);
        }

        /// <summary>
        /// Возвращает строковое представление объекта.
        /// </summary>
        public override string ToString()
        {
            // Returns the title as it is, which may be null.
            return Title;
        }
    }
}
