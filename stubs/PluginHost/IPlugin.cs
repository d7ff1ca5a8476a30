// Заменитель (stand-in) API программы-клиента Rallatro.Client.exe, которой нет в репозитории: только члены, которые вызывают подключаемые модули.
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
