/*
 * Editable wrapper for outgoing message settings: SMS limits, SMTP mail, a Telegram key and
 * customization, plus a nested SMS gateway section. The section counts as modified when either its
 * own flag or the gateway's flag is set, and SetUnmodified clears both. The manager validates
 * SmtpServer and SmtpSenderAddress from this object before saving or sending a test message, and
 * sends Model as is. The internal constructor wraps a server model, while the public one creates
 * an empty model with an empty gateway model.
 */
using System;

using Rallatro.Models;

namespace Rallatro.Administration
{
    public class SystemParametersMessaging
    {
        internal Models.SystemParametersMessaging Model { get; private set; }

        /// <summary>
        /// Признак того, что параметры были изменены
        /// </summary>
        public bool IsModified
        {
            // Combines both flags on read; the private setter writes only this object's own flag,
            // so SetModified never changes the gateway's flag.
            get => _isModified || SmsGate.IsModified;
            private set => _isModified = value;
        }

        private bool _isModified;

        public SystemParametersSmsGate SmsGate { get; }

        internal SystemParametersMessaging(Models.SystemParametersMessaging messagingParametersModel)
        {
            if (messagingParametersModel == null)
            {
                throw new ArgumentNullException(nameof(messagingParametersModel));
            }

            Model = messagingParametersModel;

            // The gateway wrapper receives the model's own SmsGate object, so its edits land in
            // the same model that is sent on save.
            SmsGate = new SystemParametersSmsGate(Model.SmsGate);
        }

        public SystemParametersMessaging()
        {
            Model = new Models.SystemParametersMessaging
            {
                SmsGate = new Models.SystemParametersSmsGate()
            };

            // Built after the new model, so on this path the gateway always wraps a non-null
            // object.
            SmsGate = new SystemParametersSmsGate(Model.SmsGate);
        }

        /// <summary>
        /// Максимальное количество частей составного SMS-сообщения
        /// </summary>
        public byte MaxPartCountInMultipartSms
        {
            get => Model.MaxPartCountInMultipartSms;

            set
            {
                SetModified();
                Model.MaxPartCountInMultipartSms = value;
            }
        }

        /// <summary>
        /// SMTP-сервер
        /// </summary>
        public string SmtpServer
        {
            get => Model.SmtpServer;

            set
            {
                SetModified();
                Model.SmtpServer = value;
            }
        }

        /// <summary>
        /// Включить SSL-соединение
        /// </summary>
        public bool SmtpEnableSsl
        {
            get => Model.SmtpEnableSsl;

            set
            {
                SetModified();
                Model.SmtpEnableSsl = value;
            }
        }

        /// <summary>
        /// Порт SMTP-сервера
        /// </summary>
        public int SmtpPort
        {
            get => Model.SmtpPort;

            set
            {
                SetModified();
                Model.SmtpPort = value;
            }
        }

        /// <summary>
        /// Адрес электронной почты отправителя
        /// </summary>
        public string SmtpSenderAddress
        {
            get => Model.SmtpSenderAddress;

            set
            {
                SetModified();
                Model.SmtpSenderAddress = value;
            }
        }

        /// <summary>
        /// Отображаемое имя отправителя
        /// </summary>
        public string SmtpSenderDisplayName
        {
            get => Model.SmtpSenderDisplayName;

            set
            {
                SetModified();
                Model.SmtpSenderDisplayName = value;
            }
        }

        /// <summary>
        /// Имя пользователя
        /// </summary>
        public string SmtpLogin
        {
            get => Model.SmtpLogin;

            set
            {
                SetModified();
                Model.SmtpLogin = value;
            }
        }

        /// <summary>
        /// Пароль
        /// </summary>
        public string SmtpPassword
        {
            get => Model.SmtpPassword;

            set
            {
                SetModified();
                Model.SmtpPassword = value;
            }
        }

        /// <summary>
        /// Разрешить отправку SMS-уведомлений
        /// </summary>
        public bool AllowSmsNotifications
        {
            get => Model.AllowSmsNotifications;

            set
            {
                SetModified();
                Model.AllowSmsNotifications = value;
            }
        }

        /// <summary>
        /// True for any non-empty server string; for example, a single space counts as set, while
        /// null or "" gives false.
        /// </summary>
        public bool IsSmtpSettingsSet => Model.SmtpServer != null && Model.SmtpServer.Length > 0;

        public string TelegramApiKey
        {
            get => Model.TelegramApiKey;

            set
            {
                Model.TelegramApiKey = value;
                SetModified();
            }
        }

        public Customization Customization
        {
            get => Model.Customization;

            set
            {
                // Stored by reference; later changes made inside the same Customization object do
                // not set the modified flag.
                Model.Customization = value;
                SetModified();
            }
        }

        private void SetModified()
        {
            IsModified = true;
        }

        internal void SetUnmodified()
        {
            // Both flags must be cleared, or a pending gateway change would keep IsModified true
            // after a save.
            SmsGate.SetUnmodified();
            IsModified = false;
        }
    }
}
