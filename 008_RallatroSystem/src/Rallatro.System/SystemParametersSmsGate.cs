namespace Rallatro.Administration
{
    /// <summary>
    /// Параметры шлюза отправки SMS-сообщений.
    /// </summary>
    public class SystemParametersSmsGate
    {
        internal Models.SystemParametersSmsGate Model { get; }

        /// <summary>
        /// Признак того, что параметры были изменены
        /// </summary>
        public bool IsModified { get; private set; }

        internal SystemParametersSmsGate(Models.SystemParametersSmsGate smsGateModel)
        {
            Model = smsGateModel ?? throw new System.ArgumentNullException(nameof(smsGateModel));
        }

        /// <summary>
        /// Сервер отправки SMS задан в виде HTTP-сервера
        /// </summary>
        public bool Enabled
        {
            get => Model.Enabled;

            set
            {
                Model.Enabled = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Адрес сервера отправки SMS
        /// </summary>
        public string Server
        {
            get => Model.Server;

            set
            {
                Model.Server = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Порт сервера отправки SMS
        /// </summary>
        public int Port
        {
            get => Model.Port;

            set
            {
                Model.Port = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Логин для авторизации на сервере отправки SMS
        /// </summary>
        public string Login
        {
            get => Model.Login;

            set
            {
                Model.Login = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Пароль для авторизации на сервере отправки SMS
        /// </summary>
        public string Password
        {
            get => Model.Password;

            set
            {
                Model.Password = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Имя отправителя SMS
        /// </summary>
        public string SenderName
        {
            get => Model.SenderName;

            set
            {
                Model.SenderName = value;
                IsModified = true;
            }
        }

        internal void SetUnmodified()
        {
            IsModified = false;
        }
    }
}
