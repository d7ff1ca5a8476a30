namespace Rallatro.Telemetry.Data
{
    /// <summary>
    /// Контекст Телеметрии: сведения о компоненте, рабочем месте, часовом поясе и лицензии,
    /// которые отправляются вместе с каждым событием.
    /// </summary>
    public class TelemetryContext
    {
        /// <summary>
        /// Токен рабочего места (см. TelemetryUtils.GenerateToken).
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Сведения о компоненте (приложении).
        /// </summary>
        public ComponentContext Component { get; } = new ComponentContext();

        /// <summary>
        /// Сведения о рабочем месте.
        /// </summary>
        public DeviceContext Device { get; } = new DeviceContext();

        /// <summary>
        /// Сведения о местоположении.
        /// </summary>
        public LocationContext Location { get; } = new LocationContext();

        /// <summary>
        /// Сведения о лицензии.
        /// </summary>
        public LicenseContext License { get; } = new LicenseContext();
    }

    /// <summary>
    /// Сведения о компоненте (приложении), отправляющем события.
    /// </summary>
    public class ComponentContext
    {
        /// <summary>
        /// Имя компонента.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Идентификатор компонента.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Версия компонента.
        /// </summary>
        public string Version { get; set; }
    }

    /// <summary>
    /// Сведения о рабочем месте.
    /// </summary>
    public class DeviceContext
    {
        /// <summary>
        /// Идентификатор (отпечаток) рабочего места.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Операционная система.
        /// </summary>
        public string OperatingSystem { get; set; }

        /// <summary>
        /// Язык системы.
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Архитектура операционной системы.
        /// </summary>
        public string OsArchitecture { get; set; }
    }

    /// <summary>
    /// Сведения о местоположении рабочего места.
    /// </summary>
    public class LocationContext
    {
        /// <summary>
        /// Часовой пояс.
        /// </summary>
        public string TimeZone { get; set; }
    }

    /// <summary>
    /// Сведения о лицензии.
    /// </summary>
    public class LicenseContext
    {
        /// <summary>
        /// Тип лицензии.
        /// </summary>
        public string Type { get; set; }
    }
}
