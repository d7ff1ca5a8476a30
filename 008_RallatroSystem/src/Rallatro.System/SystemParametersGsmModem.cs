/*
 * Editable wrapper for the GSM modem and SIP calling settings, with a modified flag that the save
 * path checks before sending this section. Each property reads and writes the underlying model
 * directly and sets the flag on every assignment, whatever the value; SetUnmodified clears it. The
 * internal constructor wraps a model received from the server, while the public one starts from a
 * new empty model. Unlike most sibling sections, Model is public here.
 */
using System;

using Rallatro.Core;
using Rallatro.Poll;

namespace Rallatro.Administration
{
    public class SystemParametersGsmModem
    {
        /// <summary>
        /// Public and shared with the getters and setters below, so a caller that edits Model
        /// directly does not change IsModified.
        /// </summary>
        public Models.SystemParametersGsmModem Model { get; private set; }

        /// <summary>
        /// Признак того, что параметры были изменены
        /// </summary>
        public bool IsModified { get; private set; }

        internal SystemParametersGsmModem(Models.SystemParametersGsmModem gsmModemParametersModel)
        {
            if (gsmModemParametersModel == null)
            {
                throw new ArgumentNullException(nameof(gsmModemParametersModel));
            }

            // Kept by reference, so edits through this wrapper change the caller's model object.
            Model = gsmModemParametersModel;
        }

        public SystemParametersGsmModem()
        {
            Model = new Models.SystemParametersGsmModem();
        }

        /// <summary>
        /// Настройка GSM-модема
        /// </summary>
        public bool GsmModemEnabled
        {
            get => Model.GsmModemEnabled;

            set
            {
                // Setting the flag before or after the write makes no difference, since
                // SetModified only sets a flag and raises no event.
                SetModified();
                Model.GsmModemEnabled = value;
            }
        }

        /// <summary>
        /// Устройство, через которое подключен GSM-модем
        /// </summary>
        public string GsmModemDeviceName
        {
            get => Model.GsmModemDeviceName;

            set
            {
                SetModified();
                Model.GsmModemDeviceName = value;
            }
        }

        /// <summary>
        /// Скорость подключения
        /// </summary>
        public int GsmModemBaudRate
        {
            get => Model.GsmModemBaudRate;

            set
            {
                SetModified();
                Model.GsmModemBaudRate = value;
            }
        }

        /// <summary>
        /// Контроль обмена
        /// </summary>
        public FlowControl GsmModemFlowControl
        {
            get => Model.GsmModemFlowControl;

            set
            {
                SetModified();
                Model.GsmModemFlowControl = value;
            }
        }

        /// <summary>
        /// Модель GSM-модема
        /// </summary>
        public ModemModel GsmModemModelId
        {
            get => Model.GsmModemModelId;

            set
            {
                SetModified();
                Model.GsmModemModelId = value;
            }
        }

        /// <summary>
        /// Перезагружать GSM-модем после ошибки
        /// </summary>
        public bool RebootModemOnErrors
        {
            // Exposed under a plural name but backed by the model's RebootModemOnError field.
            get => Model.RebootModemOnError;

            set
            {
                Model.RebootModemOnError = value;
                SetModified();
            }
        }

        /// <summary>
        /// Использовать SIP для голосовых вызовов
        /// </summary>
        public bool UseSipForVoiceCalls
        {
            get => Model.UseSipForVoiceCalls;

            set
            {
                Model.UseSipForVoiceCalls = value;
                SetModified();
            }
        }

        /// <summary>
        /// IP\DNS имя SIP-сервера
        /// </summary>
        public string SipServerAddress
        {
            get => Model.SipServerAddress;

            set
            {
                Model.SipServerAddress = value;
                SetModified();
            }
        }

        /// <summary>
        /// Домен отправителя
        /// </summary>
        public string SipFromDomain
        {
            get => Model.SipFromDomain;

            set
            {
                Model.SipFromDomain = value;
                SetModified();
            }
        }

        /// <summary>
        /// Логин
        /// </summary>
        public string SipLogin
        {
            get => Model.SipLogin;

            set
            {
                Model.SipLogin = value;
                SetModified();
            }
        }

        /// <summary>
        /// Пароль
        /// </summary>
        public string SipPassword
        {
            get => Model.SipPassword;

            set
            {
                Model.SipPassword = value;
                SetModified();
            }
        }

        /// <summary>
        /// Коды ответов SIP-сервера об успешном установлении вызова
        /// </summary>
        public int[] SipSuccessCodes
        {
            // Returns the model's array itself, so changing its elements alters the model without
            // setting IsModified; only assigning a new array marks the section as changed.
            get => Model.SipSuccessCodes;

            set
            {
                Model.SipSuccessCodes = value;
                SetModified();
            }
        }

        /// <summary>
        /// Максимальное количество одновременных вызовов через SIP
        /// </summary>
        public int SipConcurrentCalls
        {
            get => Model.SipConcurrentCalls;

            set
            {
                // No range check is made here; any int, including zero or a negative value, is
                // stored as given.
                Model.SipConcurrentCalls = value;
                SetModified();
            }
        }

        /// <summary>
        /// Использовать устаревший способ установки исходящего GPRS соединения
        /// </summary>
        public bool UseObsoleteGprsCall
        {
            get => Model.UseObsoleteGprsCall;

            set
            {
                Model.UseObsoleteGprsCall = value;
                SetModified();
            }
        }

        /// <summary>
        /// Never clears the flag; only SetUnmodified does that.
        /// </summary>
        private void SetModified()
        {
            IsModified = true;
        }

        internal void SetUnmodified()
        {
            IsModified = false;
        }
    }
}
