using System;
using System.Reflection;

namespace Rallatro.Utils
{
    /// <summary>
    /// Класс содержит статические методы для работы с атрибутами.
    /// </summary>
    public static class AttribUtils
    {
        /// <summary>
        /// Определяет, применяется ли экземпляр указанного атрибута к определенному члену.
        /// </summary>
        /// <param name="member">Информация о члене, для которого проверяется наличие атрибута.</param>
        /// <param name="attribute">Проверяемый атрибут.</param>
        /// <returns><b>True</b> если член помечен данным атрибутом, в противном случае <b>False</b>.</returns>
        public static bool HasAttribute(MemberInfo member, Type attribute) 
        {
            // This overload does not search the inheritance chain.
            return AttribUtils.HasAttribute(member, attribute, false);
        }

        /// <summary>
        /// Определяет, применяется ли экземпляр указанного атрибута к определенному члену.
        /// </summary>
        /// <param name="member">Информация о члене, для которого проверяется наличие атрибута.</param>
        /// <param name="attribute">Проверяемый атрибут.</param>
        /// <param name="inherit">Значение <b>true</b> для поиска атрибута и через цепочку наследования члена.</param>
        /// <returns><b>True</b> если член помечен данным атрибутом, в противном случае <b>False</b>.</returns>
        public static bool HasAttribute(MemberInfo member, Type attribute, bool inherit)
        {
            // Both arguments are required, and null is rejected here rather than inside
            // GetCustomAttributes.
            if (member == null) {
                throw new ArgumentNullException("member", "Значение не может быть неопределенным.");
            }
            if (attribute == null) {
                throw new ArgumentNullException("attribute", "Значение не может быть неопределенным.");
            }
            // GetCustomAttributes with a type filter also returns attributes derived from that
            // type, so any attribute assignable to it counts. An empty array means false.
            object[] attributes = member.GetCustomAttributes(attribute, inherit);
            return (attributes.Length != 0);
        }
    }
}
