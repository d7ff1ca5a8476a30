using System.Security;
using System.Threading.Tasks;

namespace Rallatro.Security
{
    /// <summary>
    /// Восстановление доступа к учетной записи.
    /// </summary>
    public interface IAccountRecovery
    {
        /// <summary>
        /// Запрашивает восстановление доступа для имени входа.
        /// </summary>
        Task RecoverAccountAsync(string login);

        /// <summary>
        /// Задает новый пароль по маркеру восстановления.
        /// </summary>
        Task ResetPasswordAsync(string token, SecureString newPassword);

        /// <summary>
        /// Проверяет маркер восстановления.
        /// </summary>
        Task<bool> CheckTokenAsync(string token);
    }
}
