using System;
using System.Collections.Generic;
using System.Reflection;

namespace Rallatro.Http
{
    /// <summary>
    /// Представляет механизмы для создания части строки, необходимой для выполнения запроса к серверу API клиент-серверного взаимодействия.
    /// </summary>
    public class ApiRouteBuilder
    {
        /// <summary>
        /// Версия API по умолчанию.
        /// </summary>
        public static Version DefaultVersion = new Version(0, 1);

        /// <summary>
        /// Возвращает новый экземпляр класса <see cref="ApiRouteBuilder"/>, использующий стандартную версию API.
        /// </summary>
        /// <param name="route">Маршрут, задаваемый после стандартной части, до элементов запроса.</param>
        /// <param name="version">Версия API или null - стоит значение <see cref="DefaultVersion"/>.</param>
        public static ApiRouteBuilder CreateDefault(string route, Version version = null)
        {
            // A null version falls back to DefaultVersion. That is a public static field, so
            // changing it affects every later default route.
            version = version ?? DefaultVersion;
            return new ApiRouteBuilder($"api/v{VersionToString(version)}/{route}");
        }

        /// <summary>
        /// A zero minor part is dropped: Version(2, 0) gives "v2" and Version(0, 1) gives "v0.1".
        /// So the default route starts with "api/v0.1/".
        /// </summary>
        private static string VersionToString(Version version)
            => version.Minor == 0 ? version.Major.ToString() : version.ToString();

        /// <summary>
        /// Every Add call changes this instance, so a builder that is shared keeps accumulating
        /// parts.
        /// </summary>
        private string _apiRoute;
        private bool _hasParameters = false;

        /// <summary>
        /// Инициализирует экземпляр класса.
        /// </summary>
        /// <param name="baseApiRoute">Базовый маршрут.</param>
        public ApiRouteBuilder(string baseApiRoute)
        {
            _apiRoute = baseApiRoute ?? throw new ArgumentNullException(nameof(baseApiRoute));
        }

        /// <summary>
        /// The separator is added only when missing, so a route already ending in "/" or "?" does
        /// not get it twice.
        /// </summary>
        private void EnsureEndsWith(string c)
        {
            if (!_apiRoute.EndsWith(c))
            {
                _apiRoute += c;
            }
        }

        /// <summary>
        /// Добавляет в строку URI необходимый для перехода к следующей части часть, указывая тип части. Т.е. например может получить строку вида "/Houses/--Types--".
        /// </summary>
        /// <param name="value">Тип части (т.е. параметра, вида объекта запрашиваемых данных), например Houses, Equipment и т.д.</param>
        public ApiRouteBuilder AddRoute(string value)
        {
            EnsureEndsWithSlash();
            // Route text is percent-encoded, so a value containing "/" stays one segment.
            _apiRoute += Uri.EscapeDataString(value);
            return this;
        }

        /// <summary>
        /// Добавляет в строку URI необходимый для перехода к следующей части идентификатор. Т.е. например может получить строку вида "/Houses/1/--Start--".
        /// </summary>
        /// <param name="value">Идентификатор, например, дома.</param>
        public ApiRouteBuilder AddRoute<TValue>(TValue value)
        {
            EnsureEndsWithSlash();
            // The value goes in through ToString without encoding. A string argument binds to the
            // non-generic overload above instead.
            _apiRoute += value.ToString();
            return this;
        }

        /// <summary>
        /// Добавляет в строку URI необходимый для перехода к следующей части временную отметку. Т.е. например может получить строку вида "/Houses/1/2011-10-01T20:00:00/--End--".
        /// </summary>
        /// <param name="value">Временная отметка.</param>
        public ApiRouteBuilder AddRoute(DateTime value)
        {
            // The colons are then percent-encoded by the string overload, giving for example
            // "2011-10-01T20%3A00%3A00".
            var t = value.ToString("yyyy-MM-ddTHH:mm:ss");
            AddRoute(t);
            return this;
        }

        /// <summary>
        /// Добавляет в строку URI необходимый для перехода к следующей части временной промежуток. Т.е. например может получить строку вида "/Houses/1/2011-10-01T20:00:00/2011-10-01T23:12:12/".
        /// </summary>
        /// <param name="start">Начало временного интервала.</param>
        /// <param name="end">Конец временного интервала.</param>
        public ApiRouteBuilder AddDateInterval(DateTime start, DateTime end)
        {
            // Equal start and end are accepted. Only a start later than end is rejected.
            if (start > end)
                ThrowHelper.ThrowStartDateIsGreaterThanEndDateException(start, end);
			AddRoute(start);
            AddRoute(end);
            return this;
        }

        /// <summary>
        /// Добавляет параметр в строку URI для обозначения параметров запроса. Т.е. например может получить строку вида "/Houses/1/2011-10-01T20:00:00/2011-10-01T23:12:12/--Types--?format=json&amp;fixed=true"
        /// </summary>
        /// <param name="name">Наименование параметра.</param>
        /// <param name="value">Значения параметра.</param>
        public ApiRouteBuilder AddParameter<TValue>(string name, TValue value)
        {
            // The first parameter adds "?" and later ones add "&", so a=1 then b=2 gives
            // "?a=1&b=2".
            if (!_hasParameters)
            {
                EnsureEndsWith("?");
            }
            if (_hasParameters)
            {
                _apiRoute += "&";
            }
            // Only the value is escaped. A null value becomes empty, giving "name=".
            _apiRoute += $"{name}={Uri.EscapeDataString(value?.ToString() ?? string.Empty)}";
            _hasParameters = true;
            return this;
        }
        
        /// <summary>
		/// Добавляет параметр в строку URI для обозначения параметров запроса. Т.е. например может получить строку вида "/Houses/1/2011-10-01T20:00:00/2011-10-01T23:12:12/--Types--?format=json&amp;fixed=true"
		/// </summary>
		/// <param name="name">Наименование параметра.</param>
		/// <param name="values">Значения параметра.</param>
		public ApiRouteBuilder AddParameter<TValue>(string name, IEnumerable<TValue> values)
        {
            // The name is repeated for each value, so 1 and 2 give "ids=1&ids=2". An empty
            // sequence adds nothing, not even "?".
            foreach (var m in values)
            {
                AddParameter(name, m);
            }
            return this;
        }
        
        /// <summary>
        /// Добавляет публичные свойства объекта <paramref name="request"/> как параметры запроса.
        /// </summary>
        public ApiRouteBuilder AddPropertiesAsParameters(object request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));
            var type = request.GetType();
            // Every public property becomes a parameter, including those whose value is null;
            // these are sent as empty.
            var props = type.GetProperties();
            foreach (var prop in props)
            {
                var val = prop.GetValue(request);
                AddParameter(prop.Name, val?.ToString());
            }
            return this;
        }

        /// <summary>
        /// Returns the route built so far. Calling it does not reset the builder.
        /// </summary>
        public override string ToString() => _apiRoute;

        private void EnsureEndsWithSlash() => EnsureEndsWith("/");
    }
}
