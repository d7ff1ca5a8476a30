namespace Rallatro.Plugins
{
    /// <summary>
    /// Подключаемый модуль программы-клиента.
    /// </summary>
    public interface IPlugin
    {
        /// <summary>
        /// Вызывается программой после загрузки модуля.
        /// </summary>
        /// <param name="pluginHost">Программа, загрузившая модуль.</param>
        void Initialize(IPluginHost pluginHost);
    }
}
