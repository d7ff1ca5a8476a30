// Заменитель (stand-in) API программы-клиента Rallatro.Client.exe, которой нет в репозитории: только члены, которые вызывают подключаемые модули.
using System.Windows.Forms;

namespace Rallatro.UI
{
    /// <summary>
    /// Главное окно программы-клиента.
    /// </summary>
    public interface IMainWindow
    {
        /// <summary>
        /// Главное меню окна.
        /// </summary>
        IMainMenu MainMenu { get; }

        /// <summary>
        /// Окно как владелец для дочерних окон модулей.
        /// </summary>
        IWin32Window Win32Window { get; }
    }
}
