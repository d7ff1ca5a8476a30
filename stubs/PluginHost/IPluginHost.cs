// Заменитель (stand-in) API программы-клиента Rallatro.Client.exe, которой нет в репозитории: только члены, которые вызывают подключаемые модули.
using Rallatro.UI;

namespace Rallatro.Plugins
{
    /// <summary>
    /// Программа, в которую загружен подключаемый модуль.
    /// </summary>
    public interface IPluginHost
    {
        /// <summary>
        /// Подключение к серверу, под которым работает программа.
        /// </summary>
        RallatroServer Server { get; }

        /// <summary>
        /// Главное окно программы.
        /// </summary>
        IMainWindow MainWindow { get; }
    }
}
