using System;
using Rallatro.Models;

namespace Rallatro.Interop
{
    /// <summary>
    /// Extra data bundled with login: license, time zones, local offset, default territory and GUI
    /// parameters.
    /// </summary>
    public class LoginExtraInfo
    {
        public LicenseInformation License { get; set; }
        public TimeZoneInformation[] TimeZones { get; set; }
        public short LocalTimeZoneOffset { get; set; }
        public Territory DefaultTerritory { get; set; }
        public SystemParametersGui GuiParameters { get; set; }
    }

    /// <summary>
    /// Type is filled only on the client side, so server-built instances leave it null. ServerTime
    /// is UTC, so convert it before comparing with local times.
    /// </summary>
    public class ServerInfo
    {
        /// <summary>
        /// Только на стороне клиента - тип клиентского приложения
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Сборка сервера
        /// </summary>
        public int Build { get; set; }

        /// <summary>
        /// Версия (строка)
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Полная версия
        /// </summary>
        public string FullVersion { get; set; }

        /// <summary>
        /// Версия файла (сервера, с которой работают старые клиенты)
        /// </summary>
        public string FileVersion { get; set; }

        /// <summary>
        ///  Текущее время сервера (UTC)
        /// </summary>
        public DateTime ServerTime { get; set; }

        /// <summary>
        /// Информация о серверной ОС
        /// </summary>
        public string OsDescription { get; set; }

        /// <summary>
        /// Используемый отчётный движок
        /// </summary>
        public string ReportingEngine { get; set; }
    }
}
