using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Models;
using Rallatro.Data;
using Rallatro.Administration;
using Rallatro.Core;
using Rallatro.Core.Reporting;
using Rallatro.Diag;
using Schedule = Rallatro.Models.Schedule;

namespace Rallatro.Interop
{
    /// <summary>
    /// Информациа о сохраненных идентификаторах модификаций оборудования
    /// </summary>
    public class SaveEquipmentModelResponseParameters : BaseSaveResponseParameters
    {
        /// <summary>
        /// Identifiers of the saved equipment modifications, returned in addition to what
        /// BaseSaveResponseParameters carries.
        /// </summary>
        public int[] ModificationIds { get; set; }
    }

    /// <summary>
    /// Информация о запросе на привязку устройств
    /// </summary>
    public class SetEquipmentConnectionsRequest
    {
        /// <summary>
        /// Настройки привязок
        /// </summary>
        public PollConnection[] Connections { get; set; }
    }

    /// <summary>
    /// Информация о сохраненных идентификаторах привязок
    /// </summary>
    public class SetEquipmentConnectionsResponse : BaseSaveResponseParameters
    {
        /// <summary>
        /// Идентификаторы привязок
        /// </summary>
        public int[] ConnectionIds { get; set; }
    }

    /// <summary>
    /// Параметры сессии автоопроса
    /// </summary>
    public class AutoPollParameters
    {
        /// <summary>
        /// Ид задачи автоопроса
        /// </summary>
        public int TaskId { get; set; }

        /// <summary>
        /// Дата-время запуска опроса
        /// </summary>
        public DateTime StartAutoPollDate { get; set; }

        /// <summary>
        /// Ид привязки
        /// </summary>
        public int PollConnectionId { get; set; }

        /// <summary>
        /// Флаг использования привязки отностительно устройства по умолчанию
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// Запустить если основная привязка завершилась плохо
        /// </summary>
        public bool StartIfDefaultFailed { get; set; }

        /// <summary>
        /// Непрерывный мгновенный опрос
        /// </summary>
        public bool IsContinuous { get; set; }
        
        /// <summary>
        /// Интервал непрерывного опроса, в секундах (если IsContinuous = true)
        /// </summary>
        public int ContinuousCurrentPollInterval { get; set; }
        
        /// <summary>
        /// Маска необходимых данных ЭР для чтения
        /// </summary>
        public DeviceDataType RequestedDataMask { get; set; }

        /// <summary>
        /// Провести синхронизацию времени
        /// </summary>
        public bool PerformTimeCorrection { get; set; }
        
        /// <summary>
        /// Параметры очередной попытки, если опрос неудачный
        /// </summary>
        public UpdatePollTaskScheduleRequestParameters TaskSchedule { get; set; }

        /// <summary>
        /// Автоопрос запущен модулем опроса через GPRS-контроллер
        /// </summary>
        public bool IsGprsControllerStartedTask { get; set; }

        /// <summary>
        /// Максимальное количество сессий в автоматическом режиме
        /// </summary>
        public int MaxGprsSessionCount { get; set; }
    }

    /// <summary>
    /// Retry settings for a poll task whose attempt failed. AutoPollParameters carries them in
    /// TaskSchedule.
    /// </summary>
    public class UpdatePollTaskScheduleRequestParameters
    {
        public int NextAttemptDelay { get; set; }
        public int MaxAttempts { get; set; }
        /// <summary>
        /// Nullable, so an unset window is distinct from a window of 0 minutes.
        /// </summary>
        public int? AttemptsWindowMinutes { get; set; }
        public Schedule Schedule { get; set; }
    }

    /// <summary>
    /// Параметры диагностики
    /// </summary>
    public class DiagParam
    {
        /// <summary>
        /// Тип выявляемого инцидента
        /// </summary>
        [Key]
        [Column("IncidentTypeId")]
        public IncidentType IncidentType { get; set; }
        /// <summary>
        /// Признак разрешения диагностики на Устройстве
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Параметр глубины диагностики
        /// </summary>
        public float Value1 { get; set; }

        /// <summary>
        /// Параметр глубины диагностики
        /// </summary>
        public float Value2 { get; set; }

        /// <summary>
        /// Цитерий окончания диагностики в виде кол-ва записей
        /// </summary>
        public int RecordCount { get; set; }

        /// <summary>
        /// Пропустить праздничные дни
        /// </summary>
        public bool SkipHolidays { get; set; }

        /// <summary>
        /// Тип данных по которым проводится диагностика
        /// </summary>
        [NotMapped]
        public DeviceDataType DiagDataTypes { get; set; }

        /// <summary>
        /// Needed by the data mapper and by serializers. It leaves the diagnostic disabled, with
        /// all values at zero.
        /// </summary>
        public DiagParam() { }
        public DiagParam(IncidentType incidentType, bool isEnabled) : this()
        {
            IncidentType = incidentType;
            IsEnabled = isEnabled;
        }

        /// <summary>
        /// An integer literal binds to this overload and sets RecordCount. For example,
        /// DiagParam(t, true, 5) sets RecordCount, while DiagParam(t, true, 5f) sets Value1.
        /// </summary>
        public DiagParam(IncidentType incidentType, bool isEnabled, int recordCount) : this(incidentType, isEnabled)
        {
            RecordCount = recordCount;
        }
        public DiagParam(IncidentType incidentType, bool isEnabled, float value1) : this(incidentType, isEnabled)
        {
            Value1 = value1;
        }
        public DiagParam(IncidentType incidentType, bool isEnabled, float value1, DeviceDataType diagDataTypes) : this(incidentType, isEnabled, value1)
        {
            DiagDataTypes = diagDataTypes;
        }

        /// <summary>
        /// Value1 is set first by the chained constructor, and only Value2 is added here.
        /// </summary>
        public DiagParam(IncidentType incidentType, bool isEnabled, float value1, float value2) : this(incidentType, isEnabled, value1)
        {
            Value2 = value2;
        }
        public DiagParam(IncidentType incidentType, bool isEnabled, float value1, float value2, DeviceDataType diagDataTypes) : this(incidentType, isEnabled, value1, value2)
        {
            DiagDataTypes = diagDataTypes;
        }

        /// <summary>
        /// Example: "{type}: On (0.5) - (0)". The values use the current culture, so under a
        /// Russian culture Value1 prints as "0,5".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}: {1} ({2}) - ({3})", IncidentType, IsEnabled ? "On" : "Off", Value1, Value2);
        }

        /// <summary>
        /// Equality looks only at IncidentType, the same member marked as Key. Two parameters with
        /// different values or flags compare equal, so a set or Distinct keeps one entry per
        /// incident type.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is DiagParam))
            {
                return false;
            }

            return IncidentType == ((DiagParam)obj).IncidentType;
        }

        /// <summary>
        /// Hashes the same single member that Equals compares, which keeps both consistent for
        /// dictionaries and sets.
        /// </summary>
        public override int GetHashCode()
        {
            return IncidentType.GetHashCode();
        }
    }
}
