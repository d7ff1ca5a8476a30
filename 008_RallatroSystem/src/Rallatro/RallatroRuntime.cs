using System.Reflection;

namespace Rallatro
{
    /// <summary>
    /// Сведения о среде выполнения SDK Rallatro.
    /// </summary>
    public static class RallatroRuntime
    {
        private static VersionInformation _version;

        /// <summary>
        /// Возвращает версию SDK (сборки Rallatro), которую клиент сообщает серверу.
        /// </summary>
        public static VersionInformation Version
        {
            get
            {
                if (_version == null)
                {
                    var assembly = typeof(RallatroRuntime).Assembly;
                    var title = assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? assembly.GetName().Name;
                    _version = new VersionInformation(title, assembly.GetName().Version);
                }
                return _version;
            }
        }
    }
}
