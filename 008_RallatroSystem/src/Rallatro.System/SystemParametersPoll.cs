using System;

namespace Rallatro.Administration
{
    /// <summary>
    /// Edit wrapper over poll parameters. Every setter marks the section modified, and then the
    /// whole poll model is sent on save.
    /// </summary>
    public class SystemParametersPoll
    {
        internal Models.SystemParametersPoll Model { get; private set; }

        /// <summary>
        /// Признак того, что параметры были изменены
        /// </summary>
        public bool IsModified { get; private set; }

        internal SystemParametersPoll(Models.SystemParametersPoll pollParametersModel)
        {
            if (pollParametersModel == null)
            {
                throw new ArgumentNullException(nameof(pollParametersModel));
            }

            Model = pollParametersModel;
        }

        /// <summary>
        /// Starts from an empty model instead of one supplied by the caller.
        /// </summary>
        public SystemParametersPoll()
        {
            Model = new Models.SystemParametersPoll();
        }

        /// <summary>
        /// Автоматический опрос включен
        /// </summary>
        public bool IsAutoPollEnabled
        {
            get => Model.IsAutoPollEnabled;

            set
            {
                SetModified();
                Model.IsAutoPollEnabled = value;
            }
        }

        /// <summary>
        /// Опрос ведет протокол на генерируемых сессиях
        /// </summary>
        public byte PollLogLevel
        {
            get => Model.PollLogLevel;

            set
            {
                SetModified();
                Model.PollLogLevel = value;
            }
        }

        /// <summary>
        /// Максимальное время опроса одного объекта (в минутах)
        /// </summary>
        public byte PollMaxDuration
        {
            // Stored as a byte in minutes, so the maximum is 255 minutes, which is 4 h 15 min.
            get => Model.PollMaxDuration;

            set
            {
                SetModified();
                Model.PollMaxDuration = value;
            }
        }

        /// <summary>
        /// Максимальная разница системного времени и времени прибора учета (в секундах)
        /// </summary>
        public int PollMaxTimeDiff
        {
            // In seconds and an int, unlike the byte counters around it.
            get => Model.PollMaxTimeDiff;

            set
            {
                SetModified();
                Model.PollMaxTimeDiff = value;
            }
        }

        /// <summary>
        /// Количество попыток опроса оборудования
        /// </summary>
        public byte DeviceRequestRetryCount
        {
            // Stored as a byte, so the retry count is limited to 0–255.
            get => Model.DeviceRequestRetryCount;

            set
            {
                SetModified();
                Model.DeviceRequestRetryCount = value;
            }
        }

        /// <summary>
        /// Количество ошибок для блокировки порта
        /// </summary>
        public byte PollPortBlockErrorCount
        {
            get => Model.PollPortBlockErrorCount;

            set
            {
                SetModified();
                Model.PollPortBlockErrorCount = value;
            }
        }

        /// <summary>
        /// На сколько блокировать порт (в минутах)
        /// </summary>
        public byte PollPortBlockTimeout
        {
            // Stored as a byte in minutes, so a port can be blocked for at most 255 minutes.
            get => Model.PollPortBlockTimeout;

            set
            {
                SetModified();
                Model.PollPortBlockTimeout = value;
            }
        }

        public byte DisablePollPortErrorCount
        {
            // The public name differs from the model field DisablePortErrorCount.
            get => Model.DisablePortErrorCount;

            set
            {
                SetModified();
                Model.DisablePortErrorCount = value;
            }
        }

        public byte RebootPollPortModemErrorCount
        {
            // The public name differs from the model field RebootPortErrorCount.
            get => Model.RebootPortErrorCount;

            set
            {
                SetModified();
                Model.RebootPortErrorCount = value;
            }
        }

        /// <summary>
        /// Перезагружать модем во время опроса, если после обрыва соединения не удалось подключиться к прибору учета
        /// </summary>
        public bool RebootModemAfterConnectionLost
        {
            get => Model.RebootModemAfterConnectionLost;

            set
            {
                Model.RebootModemAfterConnectionLost = value;
                SetModified();
            }
        }

        /// <summary>
        /// Корректировать системное время прибора учета
        /// </summary>
        public bool TimeCorrectionEnabled
        {
            get => Model.TimeCorrectionEnabled;

            set
            {
                SetModified();
                Model.TimeCorrectionEnabled = value;
            }
        }

        /// <summary>
        /// Четкая корректировка системного времени прибора учета, если отклонение превысило, секунд
        /// </summary>
        public int TimeCorrectionThreshold
        {
            // In seconds and stored as an int.
            get => Model.TimeCorrectionThreshold;

            set
            {
                SetModified();
                Model.TimeCorrectionThreshold = value;
            }
        }

        /// <summary>
        /// Игнорировать ошибку неполного чтения данных (Опрос объекта завершился с ошибкой "TFnProtocolException[TErrorCode(-1000)]")
        /// </summary>
        public bool IgnoreNotAllDataReadError
        {
            get => Model.IgnoreNotAllDataReadError;

            set
            {
                SetModified();
                Model.IgnoreNotAllDataReadError = value;
            }
        }

        /// <summary>
        /// Перезагрузить модем при неподнятии DTR
        /// </summary>
        public bool NoCarrierToReboot
        {
            get => Model.NoCarrierToReboot;

            set
            {
                Model.NoCarrierToReboot = value;
                SetModified();
            }
        }

        /// <summary>
        /// Проверять серийные номера ВКТ-7
        /// </summary>
        public bool VerifyVkt7Serial
        {
            get => Model.VerifyVkt7Serial;

            set
            {
                Model.VerifyVkt7Serial = value;
                SetModified();
            }
        }

        /// <summary>
        /// Проверять серийные номера ЭКЛ300
        /// </summary>
        public bool VerifyEcl300Serial
        {
            get => Model.VerifyEcl300Serial;

            set
            {
                Model.VerifyEcl300Serial = value;
                SetModified();
            }
        }

        /// <summary>
        /// Удалять данные только если их получено больше, чем в БД
        /// </summary>
        public bool DeleteDataOnAutopoll
        {
            get => Model.DeleteDataOnAutopoll;

            set
            {
                Model.DeleteDataOnAutopoll = value;
                SetModified();
            }
        }

        public bool DontPollSuccessfulDevicesOnRetry
        {
            get => Model.DontPollSuccessfulDevicesOnRetry;

            set
            {
                Model.DontPollSuccessfulDevicesOnRetry = value;
                SetModified();
            }
        }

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
