namespace Rallatro.Administration
{
    /// <summary>
    /// Описывает расширенную информацию о правах доступа к узлу.
    /// </summary>
    public class PermissionInfoEx
    {
        /// <summary>
        /// Права доступа учетной записи к узлу.
        /// </summary>
        public AccessRight AccessRight;

        /// <summary>
        /// Если равно <see langword="true"/>, то доступ к содержимому узла запрещен для учетной записи.
        /// </summary>
        public bool IsDenied;

        public PermissionInfoEx() //для быстрой сериализации
        {
        }

        /// <summary>
        /// Stores the pair as given. Equals is not overridden, so collections compare instances by
        /// reference, and two objects holding equal values count as different.
        /// </summary>
        public PermissionInfoEx(AccessRight accessRight, bool isDenied)
        {
            this.AccessRight = accessRight;
            this.IsDenied = isDenied;
        }
    }
}
