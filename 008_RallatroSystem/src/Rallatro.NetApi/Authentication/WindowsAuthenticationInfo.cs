namespace Rallatro.Networking
{
    /// <summary>
    /// Представляет информацию аутентификации пользователя при помощи учетной записи Windows.
    /// </summary>
    public class WindowsAuthenticationInfo : AuthenticationInfo
    {
        /// <summary>
        /// Инициализирует экземпляр класса, представляющий информацию аутентификации пользователя при помощи учетной записи Windows.
        /// </summary>
        public WindowsAuthenticationInfo()
        {
        }
    }
}
