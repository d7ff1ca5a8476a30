using System;
using Rallatro.Interop;

namespace Rallatro
{
    /// <summary>
    /// Исключение возникает, когда объект принадлежит другому серверу, чем тот, с которым выполняется операция.
    /// </summary>
    [Serializable]
    public class InvalidServerException : RallatroException
    {
        /// <summary>
        /// Возвращает тип объекта, принадлежащего другому серверу.
        /// </summary>
        public EntityType EntityType { get; }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="InvalidServerException"/>.
        /// </summary>
        /// <param name="entityType">Тип объекта.</param>
        public InvalidServerException(EntityType entityType)
            : base("Указанный объект принадлежит другому серверу.")
        {
            EntityType = entityType;
        }
    }
}
